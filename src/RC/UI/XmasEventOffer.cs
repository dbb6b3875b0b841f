/*
 * A one-time offer for the Xmas2016 event. ShowXmasEventOffer registers the window only from the
 * main menu, only while the event is active, and only if the prefs key is absent. The open button
 * closes the window and moves to the event page.
 */
using RC2;
using UnityEngine;

namespace RC.UI
{
	public class XmasEventOffer : BaseWindow
	{
		[SerializeField] SimpleBtn btn_open;

		/// <summary>
		/// Write-only: shows or hides the open button.
		/// </summary>
		public bool showOpenButton
		{
			set { btn_open.gameObject.SetActive(value); }
		}

		protected override void Awake ()
		{
			base.Awake();

			gameObject.SetActive(false);
		}

		protected override void OnEnable ()
		{
			base.OnEnable();

			btn_open.OnButtonClick += openAction;
		}

		protected override void OnDisable ()
		{
			btn_open.OnButtonClick -= openAction;
		}

		public static bool ShowXmasEventOffer()
		{
			if (PageController.CurrentPage != RC2.Pages.Id.MainMenu)
				return false;
			if (!CoreData.EventActive("Xmas2016"))
				return false;
	
			// The key is written before registering, so later calls return false while it stays
			// stored.
			if (PlayerPrefs.HasKey("Xmas2016EventOffer"))
				return false;

			PlayerPrefs.SetInt("Xmas2016EventOffer", 1);
			SplashController.Instance.RegisterOpenedSplash(SplashController.SplashNames.XmasEventOffer);
			return true;
		}

		#region Methods

		void openAction(object sender)
		{
			CloseSplash();
			PageController.MoveToPageFunc(RC2.Pages.Instance.XmasEvent);
		}
		#endregion
	}
}
