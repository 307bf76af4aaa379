/*
 * Sets the button's label text and widens its background sprites and BoxCollider to fit the text
 * plus padding.
 */
using UnityEngine;

public class UIBuyButton : MonoBehaviour
{
    public UILabel label;
    public GameObject[] backgrounds;
    public int paddingLeft;
    public int paddingRight;

    public void SetLabelText(string text)
    {
        label.text = text;
        if (backgrounds != null && backgrounds.Length > 0)
        {
            // The new width is the label's width plus both paddings; the sprite heights are kept.
            int newWidth = label.width + paddingLeft + paddingRight;
            foreach (GameObject go in backgrounds)
            {
                UISprite sprite = go.GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.SetDimensions(newWidth, sprite.height);
                }
            }

            // A BoxCollider is needed whenever backgrounds are set. Its center moves to minus half
            // the width, rounded toward zero by integer division (a width of 101 gives -50).
            BoxCollider coll = gameObject.GetComponent<BoxCollider>();

            Vector3 size = coll.size;
            size.x = newWidth;
            coll.size = size;

            Vector3 center = coll.center;
            center.x = -newWidth/2;
            coll.center = center;
        }
    }
}
