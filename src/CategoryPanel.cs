/*
 * Writes a category heading into the assigned Text, taking it either from a GameCategory's title
 * or from a plain string.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoryPanel : MonoBehaviour
{
    public Text categoryTitle;

    #region METHODS
    public void SetGameCategory(GameCategory gameCategory)
    {
        categoryTitle.text = gameCategory.GetTitle();
    }

    public void SetGameCategory(string gameCategoryTitle)
    {
        categoryTitle.text = gameCategoryTitle;
    }
    #endregion
}
