/*
 * Fixed card-type lists for legal card picks: the council list leaves out Blaireau, while AllTypes
 * holds all seven types.
 */
namespace Project.Scripts.IA
{
    static class CardTypeInfos
    {
        public static e_CardType[] AllowedTypesCouncil = new[] { e_CardType.Bouc, e_CardType.Loup, e_CardType.Lynx, e_CardType.Ours, e_CardType.Renard, e_CardType.Sanglier };
        public static e_CardType[] AllTypes = new[] { e_CardType.Blaireau, e_CardType.Bouc, e_CardType.Loup, e_CardType.Lynx, e_CardType.Ours, e_CardType.Renard, e_CardType.Sanglier };
        /// <summary>
        /// This shares AllTypes' array instance, so a change to one shows in the other.
        /// </summary>
        public static e_CardType[] AllowedTypesVillage = AllTypes;
    }
}
