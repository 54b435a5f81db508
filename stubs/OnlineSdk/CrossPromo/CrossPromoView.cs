// Stand-in for the online SDK's cross-promotion popup (a view; nothing is drawn here).
using UnityEngine;

namespace RentaBex.CrossPromo.Plugin.View
{
    public class CrossPromoView : MonoBehaviour
    {
        public bool IsShown { get; private set; }

        public void ShowMoreGamesPopup()
        {
            IsShown = true;
            Debug.Log("CrossPromoView: more games popup shown");
        }
    }
}
