/*
 * When the scene starts, shows only the chocolate the player picked earlier and dresses the foil
 * to match. It looks up the child named by globalScript.objectChosen, using the first child if
 * none matches. It then hides every other child except "playGround" and picks a foil sprite by the
 * chosen name. The bar shapes also shrink the foil to 0.48 scale.
 */
using UnityEngine;

public class fridgeItemSelectionClass : MonoBehaviour {

    public SpriteRenderer foil;

    public Sprite[] foilsSprite;

    void Start()
    {
        string objName = globalScript.objectChosen;

        Transform selectedObjTransform = transform.FindChild(objName);

        // When no child has the chosen name, the first child is shown instead.
        if (selectedObjTransform == null || selectedObjTransform == transform)
        {
            selectedObjTransform = transform.GetChild(0);
        }

        GameObject selectedObj = selectedObjTransform.gameObject;

        for (int i = 0; i < transform.childCount; ++i)
        {
            GameObject childObj = transform.GetChild(i).gameObject;
            
            // Every child except playGround is hidden, the chosen one included; it is re-enabled
            // right after the loop.
            if (childObj.name != "playGround")
            {
                childObj.SetActive(false);
            }
        }

        selectedObj.SetActive(true);

        // The coin names use indices 0 to 7 and the bar names 8 to 15, so foilsSprite needs
        // sixteen entries in that order; a name matching no branch leaves the foil sprite as it
        // was.
        if (foilsSprite != null && foilsSprite.Length > 0)
        {
            if(objName == "coincookiescream")
            {
                foil.sprite = foilsSprite[0];
            }
            else if(objName == "coindarkchoco")
            {
                foil.sprite = foilsSprite[1];
            }
            else if(objName == "coingold")
            {
                foil.sprite = foilsSprite[2];
            }
            else if(objName == "coinmilkchoco")
            {
                foil.sprite = foilsSprite[3];
            }
            else if(objName == "coinorangechoco")
            {
                foil.sprite = foilsSprite[4];
            }
            else if(objName == "coinrainbowchoco")
            {
                foil.sprite = foilsSprite[5];
            }
            else if(objName == "coinswirlchoco")
            {
                foil.sprite = foilsSprite[6];
            }
            else if(objName == "coinwhitechoco")
            {
                foil.sprite = foilsSprite[7];
            }
            else if(objName == "barcookiescream")
            {
                foil.sprite = foilsSprite[8];
                // Assigning a Vector2 to localScale sets z to 0 along with x and y at 0.48.
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "bardarkchoco")
            {
                foil.sprite = foilsSprite[9];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "barcrisp")
            {
                foil.sprite = foilsSprite[10];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "barmilkchoco")
            {
                foil.sprite = foilsSprite[11];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "barorangechoco")
            {
                foil.sprite = foilsSprite[12];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "barrainbowchoco")
            {
                foil.sprite = foilsSprite[13];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "barswirlchoco")
            {
                foil.sprite = foilsSprite[14];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
            else if(objName == "barwhitechoco")
            {
                foil.sprite = foilsSprite[15];
                foil.gameObject.transform.localScale = new Vector2(0.48f, 0.48f);
            }
        }
    }
}
