/*
 * Draws an on-screen cursor by moving this GameObject to the input cursor position each frame and
 * showing one child sprite at a time. Awake records which CursorType names have a matching child
 * with an assigned sprite. SetCursorType hides all children and activates the requested one,
 * falling back to Circle when the name is not in that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScreenCursor : MonoBehaviour
{
    public enum CursorType
    {
        RedDot,
        Circle,
        Crosshair
    }

    protected List<string> supportedCursorTypes = new List<string>();

    // Use this for initialization
    private void Awake()
    {
        var cursorTypes = System.Enum.GetValues(typeof(CursorType));
        foreach (CursorType cursorType in cursorTypes)
        {
            Transform cursorTransform = transform.Find(cursorType.ToString());
            if (cursorTransform == null)
            {
                continue;
            }

            GameObject cursorGameObject = cursorTransform.gameObject;
            // A child counts as supported only if its SpriteRenderer has a sprite.
            if (cursorGameObject.GetComponent<SpriteRenderer>().sprite != null)
            {
                supportedCursorTypes.Add(cursorType.ToString());
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        Vector3 position = Camera.main.ScreenToWorldPoint(InputController.GetInstance().GetCursorPosition());
        // Depth is fixed at -20 whatever the conversion returns.
        position.z = -20.0f;
        gameObject.transform.position = position;
    }

    protected void HideAllCursors()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public List<string> GetSupportedCursorTypes()
    {
        // Returns the live list rather than a copy.
        return supportedCursorTypes;
    }

    
    public void SetCursorType(string cursorType)
    {
        HideAllCursors();
        cursorType = MapCursorType(cursorType);

        transform.Find(cursorType).gameObject.SetActive(true);
    }

    public string MapCursorType(string cursorType)
    {
        if (GetSupportedCursorTypes().Contains(cursorType))
        {
            return cursorType;
        }

        return CursorType.Circle.ToString();
    }
}
