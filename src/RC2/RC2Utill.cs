using UnityEngine;

namespace RC2
{
    /// <summary>
    /// Helpers of the UI and effects: random points, scene singletons, text fitting and icon placing.
    /// </summary>
    public static class RC2Utill
    {
        /// <summary>
        /// A new random point of the box between from and to.
        /// </summary>
        public static Vector3 GetRandomVector3(Vector3 from, Vector3 to)
        {
            return new Vector3(Random.Range(from.x, to.x), Random.Range(from.y, to.y), Random.Range(from.z, to.z));
        }

        /// <summary>
        /// The cached object; an empty cache is filled with the one in the scene.
        /// </summary>
        public static T GetInstance<T>(ref T cache) where T : Object
        {
            if (cache == null)
            {
                cache = Object.FindObjectOfType<T>();
            }
            return cache;
        }

        /// <summary>
        /// Puts the icon space away from the text's edge, on its left or right. The anchor tells
        /// where the text's position sits on it. With centre the text moves so that the pair is
        /// centred where the text was.
        /// </summary>
        public static void PositionIconAndText(tk2dBaseSprite icon, tk2dTextMesh text, Anchor anchor, float space, bool iconOnLeft, bool centre = false)
        {
            float width = text.GetMeshDimensionsForString(text.text).x * text.scale.x;
            Vector3 textPosition = text.transform.localPosition;
            float left = anchor == Anchor.Middle ? textPosition.x - width / 2 : textPosition.x;
            if (centre)
            {
                float shift = iconOnLeft ? space / 2 : -space / 2;
                textPosition.x += shift;
                left += shift;
                text.transform.localPosition = textPosition;
            }
            float iconX = iconOnLeft ? left - space : left + width + space;
            icon.transform.localPosition = new Vector3(iconX, textPosition.y, icon.transform.localPosition.z);
        }

        /// <summary>
        /// Writes the text, shrunk to fit the width when it is wider.
        /// </summary>
        public static void SetTextWithScaling(RC.UI.ShadowTextMesh text, float width, string value)
        {
            float textWidth = text.MainMesh.GetMeshDimensionsForString(value).x;
            float scale = textWidth > width ? width / textWidth : 1f;
            text.MainMesh.scale = new Vector3(scale, scale, 1f);
            text.setText(value);
        }

        public enum Anchor
        {
            Middle
        }
    }
}
