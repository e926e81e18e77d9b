/*
 * Builds a paged grid of menu tiles from the sprite names in globalScript.currentCategory each
 * time it is enabled. OnEnable sizes the grid from the orthographic camera view. createPage clears
 * the old tiles and instantiates one menuItem per cell, loading each sprite from Resources by name
 * until the list runs out. nextPage and previousPage wrap around at the ends. OnEnable also sets
 * globalScript.rotateObject to true for the sticker and topping lists and false otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class menuFillerClass : MonoBehaviour {

    public GameObject menuItem;

    string[] data;
    int numOfRows;
    int numOfColumns;
    int totalObjectsPerPage;
    int totalPages;

    int currentPage;
    int currentItem;

    float itemWidth = 1.0f;
    float itemHeight = 1.0f;

    void OnEnable()
    {
        data = globalScript.currentCategory;

        // With no category set, the menu's parent is hidden instead of building an empty grid.
        if (data == null)
        {
            transform.parent.gameObject.SetActive(false);
            return;
        }

        // Example: orthographicSize 5 on a 1920x1080 screen gives 1000 by about 1777.8 after
        // scaling by 100, so floor(1577.8/100) = 15 columns and floor(970/100) = 9 rows, 135 tiles
        // per page.
        float camHeight = Camera.main.orthographicSize * 2;
        float camWidth = camHeight * Screen.width / Screen.height;

        camHeight *= 100;
        camWidth *= 100;

        numOfColumns = (int)Mathf.Floor((camWidth-200) / (itemWidth * 100));
        numOfRows = (int)Mathf.Floor((camHeight-30) / (itemHeight * 100));

        totalObjectsPerPage = numOfRows * numOfColumns;
        totalPages = (int)Mathf.Ceil(data.Length / (float)totalObjectsPerPage);

        currentPage = 1;
        // currentItem is one-based: page 2 starts at totalObjectsPerPage + 1, which createPage
        // reads as data[currentItem - 1].
        currentItem= (currentPage - 1) * totalObjectsPerPage + 1;

        createPage();

        // This is a reference comparison, so only the exact array objects held by globalScript
        // match.
        if (data == globalScript.stickerItems)
        {
            globalScript.rotateObject = true;
        }
        else if (data == globalScript.toppingItems)
        {
            globalScript.rotateObject = true;
        }
        else
        {
            globalScript.rotateObject = false;
        }
    }

    public void nextPage()
    {
        currentPage++;

        if (currentPage > totalPages)
        {
            currentPage = 1;
        }

        currentItem = (currentPage - 1) * totalObjectsPerPage + 1;
        createPage();
    }

    public void previousPage()
    {
        currentPage--;

        if (currentPage < 1)
        {
            currentPage = totalPages;
        }

        currentItem = (currentPage - 1) * totalObjectsPerPage + 1;
        createPage();
    }

    void destroyPage()
    {
        int childNum = transform.childCount;

        // Destroying from the last child down keeps the remaining indices valid as children are
        // removed.
        for (int i = childNum - 1; i >= 0; --i)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    void createPage()
    {
        destroyPage();

        for (int i = 0; i < numOfRows; ++i)
        {
            for (int j = 0; j < numOfColumns; ++j)
            {
                GameObject item = (GameObject)Instantiate(menuItem);
                item.transform.parent = this.transform;

                // Cells are laid out from the top-left, then shifted by half the grid so it is
                // centred on the world origin; with 3 columns of width 1, x goes 0.5, 1.5, 2.5 and
                // becomes -1, 0, 1.
                Vector3 newPos = new Vector3(itemWidth * 0.5f + j * itemWidth, -(itemHeight * 0.5f) - i * itemHeight,
                    item.transform.position.z);

                newPos.x -= (numOfColumns * 0.5f * itemWidth);
                newPos.y += (numOfRows * 0.5f * itemHeight);

                item.transform.position = newPos;

                Sprite itemSprite = Resources.Load<Sprite>(data[currentItem - 1]);
                item.GetComponent<SpriteRenderer>().sprite = itemSprite;

                currentItem++;

                // This check and the one after the inner loop stop as soon as the last name is
                // placed, so the last page may be only partly filled.
                if (currentItem > data.Length)
                {
                    break;
                }
            }

            if (currentItem > data.Length)
            {
                break;
            }
        }
    }
}
