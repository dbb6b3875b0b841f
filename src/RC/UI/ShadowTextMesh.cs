using UnityEngine;

namespace RC.UI
{
    /// <summary>
    /// Text drawn twice: the main mesh over a shadow mesh that repeats its text and scale.
    /// </summary>
    public class ShadowTextMesh : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh mainMesh;
        [SerializeField]
        private tk2dTextMesh shadowMesh;

        public tk2dTextMesh MainMesh
        {
            get { return mainMesh; }
        }

        public void setText(string text)
        {
            mainMesh.text = text;
            mainMesh.Commit();
            shadowMesh.text = text;
            shadowMesh.scale = mainMesh.scale;
            shadowMesh.Commit();
        }
    }
}
