/*
 * Watches a TextMeshPro UI text every frame and opens a web page when the user clicks certain
 * links in it. LateUpdate checks whether the pointer is over the text's rect and, if so, finds the
 * link under it and caches that link's ID. On a left-click, it maps the current localization
 * language to a two-letter code that goes into the URL. Enabling this component disables the
 * referenced TMP_TextSelector component, and disabling it turns that component back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class TMP_TextSelector_Event : MonoBehaviour {

    public TextMeshProUGUI m_TextMeshPro;
	public Camera m_Camera;

	private bool m_isHoveringObject;

	/// <summary>
	/// -1 means no link is selected.
	/// </summary>
	private int m_selectedLink = -1;
	private int m_lastCharIndex = -1;
	private int m_lastWordIndex = -1;

    private TMP_LinkInfo linkInfo;
    /// <summary>
    /// ID of the hovered link, or null when none is cached.
    /// </summary>
    string linkID;

    public EventSystem EventSystem;

    public TMP_TextSelector_Event TMP_TextSelector;

    void OnEnable()
    {
        if (TMP_TextSelector)
        {
            TMP_TextSelector.enabled = false;
        }
    }

    void OnDisable()
    {
        if (TMP_TextSelector)
        {
            TMP_TextSelector.enabled = true;
        }
    }

    void LateUpdate()
    {
        m_isHoveringObject = false;

        if (TMP_TextUtilities.IsIntersectingRectTransform(m_TextMeshPro.rectTransform, Input.mousePosition, m_Camera))
        {
            m_isHoveringObject = true;
        }

        // When the pointer is off the text nothing below runs, so the previous selection and
        // linkID are kept until the next hover.
        if (m_isHoveringObject)
        {
            int linkIndex = TMP_TextUtilities.FindIntersectingLink(m_TextMeshPro, Input.mousePosition, m_Camera);

            // Clear previous link selection if one existed.
            if ((linkIndex == -1 && m_selectedLink != -1) || linkIndex != m_selectedLink)
            {
                // The condition reduces to linkIndex != m_selectedLink, so any change of hovered
                // link, including moving off every link, drops the cached ID before the next block
                // reloads it.
                m_selectedLink = -1;
                linkID = null;
            }

            // Hovering the same link again skips this block and keeps the cached ID; a new link
            // index reloads its info and ID.
            if (linkIndex != -1 && linkIndex != m_selectedLink)
            {
                m_selectedLink = linkIndex;
                this.linkInfo = m_TextMeshPro.textInfo.linkInfo[linkIndex];
                this.linkID = this.linkInfo.GetLinkID();
            }


            // Clicks count only while the pointer is over the text; a click on plain text leaves
            // linkID null, so no page opens.
            if (Input.GetMouseButtonDown(0))
            {
                string languageCode = string.Empty;
                string language = I2.Loc.LocalizationManager.CurrentLanguage;

                // Italian, Spanish and any unlisted language fall back to "en"; only French and
                // German get their own code.
                switch (language)
                {
                    case "English":
                        {
                            languageCode = "en";
                            break;
                        }
                    case "French":
                        {
                            languageCode = "fr";
                            break;
                        }
                    case "Italian":
                        {
                            languageCode = "en";
                            break;
                        }
                    case "German":
                        {
                            languageCode = "de";
                            break;
                        }
                    case "Spanish":
                        {
                            languageCode = "en";
                            break;
                        }
                    default:
                        {
                            languageCode = "en";
                            break;
                        }
                }

                // id_01 opens the terms page and id_02 the privacy page, each under the language
                // code path; any other link ID does nothing.
                switch (linkID)
                {
                    case "id_01":
                        {
                            Application.OpenURL("https://account.gamepublisher.example/" + languageCode + "/legal/terms");
                            break;
                        }
                    case "id_02":
                        {
                            Application.OpenURL("https://account.gamepublisher.example/" + languageCode + "/legal/privacy");
                            break;
                        }

                }
            }


        }
    }
}
