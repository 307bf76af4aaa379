/*
 * One condition of an Objective. Completing or failing stores the flag and raises targetCompleted
 * or targetFailed. Subclasses may override how completion and progress are computed; by default,
 * progress is 1 when completed and 0 otherwise.
 */
using System;

public class ObjectiveTarget {
	public event Action<ObjectiveTarget> targetCompleted;
	public event Action<ObjectiveTarget> targetFailed;

	public bool isCompleted {
		get {
			return this._GetIsCompleted();
		}
	}

	public float progress {
		get {
			return this._GetProgress();
		}
	}

	private bool _isCompleted;

	public ObjectiveTarget(string replaceTextIn = null) {
	}

	public virtual void Initialize(Objective parentObjectiveIn) {}

	protected void _TargetCompleted() {
		this._isCompleted = true;
		if(this.targetCompleted != null) {
			this.targetCompleted(this);
		}
	}

	protected void _TargetFailed() {
		// Failing clears the stored flag, so a target can drop back from completed.
		this._isCompleted = false;
		if(this.targetFailed != null) {
			this.targetFailed(this);
		}
	}

	// a var target's listener: each change of its var completes or fails it anew
	protected void _HandleVarChange(BaseEvent evt) {
		if(this._GetIsCompleted()) {
			this._TargetCompleted();
		} else {
			this._TargetFailed();
		}
	}

	protected virtual bool _GetIsCompleted() {
		return this._isCompleted;
	}

	protected virtual float _GetProgress() {
		return this._GetIsCompleted() ? 1f : 0f;
	}
}
