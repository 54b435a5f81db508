// Stand-in for the online SDK's cross-promotion popup (a view; nothing is drawn here).
using UnityEngine;

namespace RentaBex.CrossPromo.Plugin.View
{
    public class CrossPromoView : MonoBehaviour
    {
        public void ShowMoreGamesPopup()
        {
            Debug.Log("CrossPromoView: more games popup shown");
        }
    }
}
