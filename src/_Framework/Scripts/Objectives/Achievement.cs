/// <summary>
/// An Objective that also counts state loaded from the platform, which the setter overrides store.
/// It is completed if either the loaded flag or its targets say so, and its progress is the larger
/// of the two. With 0.5 loaded and 0.3 reached by the targets, progress is 0.5 and hasNewProgress
/// is false.
/// </summary>
public class Achievement : Objective {
	public bool achievableMoreThanOnce {
		get {
			return this._achievableMoreThanOnce;
		}
	}

	// the targets got further than the progress last loaded from the platform
	public bool hasNewProgress {
		get {
			return base._GetProgress() > this._loadedProgress;
		}
	}

	private bool _achievableMoreThanOnce;
	private float _loadedProgress;
	private bool _loadedCompleted;

	public Achievement(string idIn, int pointsValueIn = 1, bool hiddenIn = false, bool achievableMoreThanOnceIn = false) : base(idIn) {
		this._achievableMoreThanOnce = achievableMoreThanOnceIn;
	}

	protected override bool _GetIsCompleted() {
		return this._loadedCompleted || base._GetIsCompleted();
	}

	protected override void _SetIsCompleted(bool val) {
		this._loadedCompleted = val;
	}

	protected override float _GetProgress() {
		return UnityEngine.Mathf.Max(this._loadedProgress, base._GetProgress());
	}

	protected override void _SetProgress(float val) {
		this._loadedProgress = val;
	}
}
