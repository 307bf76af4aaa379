using UnityEngine;

public class ScoreItem : MonoBehaviour {

    public UIVarIncrementerLabel uiVarIncrementLabel;   // component that handles incrementing numbers
    public UILabel nameLabel;                           // label holding the name of the score
    public UILabel valueLabel;

	public VarPicker scoreValuePicker = null;
	public VarPicker scoreNewHighscorePicker = null;

    private bool _checkForIncrementFinish = false;

	/// <summary>
	/// NewHighscoreToggler polls this every frame until all items report true.
	/// </summary>
	public bool incrementFinished {
		get { return uiVarIncrementLabel.incrementFinished; }
	}

	// Use this for initialization
	void Start () {
        _checkForIncrementFinish = true;

        // decides what score value to increment from on start
        uiVarIncrementLabel.startIncrement( 0, (int) Singleton<VarManager>.Instance.GetVarFloat( scoreValuePicker.selected ) );
	}
	
	// Update is called once per frame
	void Update () {
		if( _checkForIncrementFinish && uiVarIncrementLabel.incrementFinished ) {
			_checkForIncrementFinish	= false;
		}
	}
}
