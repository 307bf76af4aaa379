/*
 * Cycles a label through four preset colors, moving on one color step every fifth frame, so the
 * speed depends on the frame rate.
 */
using UnityEngine;

public class HighscoreLabel : MonoBehaviour
{

    private UILabel _label;
    private Color color01, color02, color03, color04;
    int colorPicker;
    int i = 0;
    private int _blinkRate = 4;
    private int _colorAmount = 4;

    void Start()
    {

        color01 = new Color32(241, 87, 144, 255);
        color02 = new Color32(241, 87, 214, 255);
        color03 = new Color32(87, 156, 241, 255);
        color04 = new Color32(156, 87, 241, 255);

       
        _label = gameObject.GetComponent<UILabel>();
    }

    void Update()
    {
        // i counts from 0 to 4 before a step, so a _blinkRate of 4 means five frames per step.
        if (i == _blinkRate)
        {
            // colorPicker runs from 0 through 4 before wrapping. At 4 no case matches, so the
            // fourth color stays for one extra step.
            if (colorPicker > _colorAmount - 1)
            {
                colorPicker = 0;
            }
            else
            {
                colorPicker++;
            }

            i = 0;
        }
        else
        {
            i++;
        }

        switch (colorPicker)
        {
            case 0:
                _label.color = color01;
                break;
            case 1:
                _label.color = color02;
                break;
            case 2:
                _label.color = color03;
                break;
            case 3:
                _label.color = color04;
                break;
        }
    }
}
