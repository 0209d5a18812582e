using UnityEngine;
using UnityEngine.UI;

namespace Assets.MeldeBex.MainMenu.Profile
{
    /// <summary>
    /// The age bracket buttons of the profile, one per AgeCategory before Unknown and in its order.
    /// Like the gender buttons, the chosen one is not interactable; Unknown means none is chosen.
    /// </summary>
    class AgeButtonsCollection : MonoBehaviour
    {
        public Button[] ageButtons = new Button[6];

        private static readonly int[] minAges = { 14, 20, 30, 40, 50, 60 };
        private static readonly int?[] maxAges = { 19, 29, 39, 49, 59, null };

        private AgeCategory ageCategory = AgeCategory.Unknown;

        /// <summary>
        /// For the buttons, with the AgeCategory number of the button.
        /// </summary>
        public void AgeButtonPressed(int ageCategory)
        {
            Select((AgeCategory)ageCategory);
        }

        internal int? GetMinAge()
        {
            return ageCategory == AgeCategory.Unknown ? null : minAges[(int)ageCategory];
        }

        /// <summary>
        /// Null for no choice and for SixtyPlus, which has no upper age.
        /// </summary>
        internal int? GetMaxAge()
        {
            return ageCategory == AgeCategory.Unknown ? null : maxAges[(int)ageCategory];
        }

        /// <summary>
        /// Chooses the bracket that holds minAge; below 14 nothing is chosen.
        /// </summary>
        internal void SetAgeCategory(int minAge)
        {
            AgeCategory category = AgeCategory.Unknown;
            for (int i = 0; i < minAges.Length; i++)
            {
                if (minAge >= minAges[i])
                {
                    category = (AgeCategory)i;
                }
            }
            Select(category);
        }

        internal void ClearSelections()
        {
            Select(AgeCategory.Unknown);
        }

        private void Select(AgeCategory ageCategory)
        {
            this.ageCategory = ageCategory;
            for (int i = 0; i < ageButtons.Length; i++)
            {
                ageButtons[i].interactable = i != (int)ageCategory;
            }
        }
    }
}
