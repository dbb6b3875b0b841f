/*
 * Relays enter and exit calls as a boolean through RegionTriggered, and sizes its box collider
 * from the loot's indication distances.
 */
using UnityEngine;


internal class BatteryIndicationRegion : MonoBehaviour
{
	//Properties....
	
	[SerializeField]
	private BoxCollider2D visibilityCollider;
	
	public System.Action<bool> RegionTriggered = (isActive) => { };

	
	//Methods....
	public void CustomTriggerEnter()
	{
		RegionTriggered(true);
	}
	
	public void CustomTriggerExit()
	{
		RegionTriggered(false);
	}
	
	public void GenerateVisibilityCollider(float indicationDistanceX, float indicationDistanceMaxY, float indicationDistanceMinY)
	{
		if (visibilityCollider != null)
		{
			// With the offset at half the size, the box spans from X units behind the origin up to
			// the origin, and from minY below to maxY above, all scaled by METRIC_COEFF.
			visibilityCollider.offset = new Vector2(-indicationDistanceX*CarBlackBox.METRIC_COEFF/2, ((indicationDistanceMaxY - indicationDistanceMinY) * CarBlackBox.METRIC_COEFF)/2);
			visibilityCollider.size = new Vector2(indicationDistanceX*CarBlackBox.METRIC_COEFF, (indicationDistanceMaxY + indicationDistanceMinY)*CarBlackBox.METRIC_COEFF);
		}
	}


}
