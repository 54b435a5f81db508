// Stand-in for TextMesh Pro's TMPro namespace (no engine here): texts and input fields as plain state holders.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public struct TMP_LinkInfo
    {
        public string linkId;

        public string GetLinkID()
        {
            return linkId ?? "";
        }
    }

    public class TMP_TextInfo
    {
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_text = "";
        private Material m_fontMaterial;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; }
        }

        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        public Material fontMaterial
        {
            get { return m_fontMaterial ?? (m_fontMaterial = new Material((Shader)null)); }
            set { m_fontMaterial = value; }
        }

        public TMP_TextInfo textInfo { get; } = new TMP_TextInfo();
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_InputField : Selectable
    {
        public string text { get; set; } = "";
        public bool isFocused { get; set; }
    }

    public static class TMP_TextUtilities
    {
        /// <summary>No pointer in this build: nothing intersects.</summary>
        public static bool IsIntersectingRectTransform(RectTransform rectTransform, Vector3 position, Camera camera)
        {
            // Always false in this stub; TextMesh Pro tests the position against the rect.
            return false;
        }

        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            // Always -1 here; TextMesh Pro gives the index of the link under the position.
            return -1;
        }
    }
}
