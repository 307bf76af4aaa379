/*
 * Colors the UILabel on this GameObject from a variable watched through UIVarOutput: exactly 1
 * gives colorTrue, any other value colorFalse.
 */
using UnityEngine;

public class UIVarLabelColor : UIVarOutput {
    public Color colorTrue = new Color(252f/255f, 232f/255f, 216f/255f, 1);
    public Color colorFalse = new Color(90f/255f, 64f/255f, 70f/255f, 1);

    private UILabel _label;

    protected override void _Init ()
    {
        // Fetched before base._Init because the base applies the current value through _SetValue
        // straight away.
        _label = gameObject.GetComponent<UILabel>();
        base._Init ();
    }

    protected override void _SetValue (float val)
    {
        if (val == 1)
        {
            _label.color = colorTrue;
        }
        else
        {
            _label.color = colorFalse;
        }

    }
}
