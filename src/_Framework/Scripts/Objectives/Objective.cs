/*
 * Groups ObjectiveTargets into one objective. It listens to each target, raises Failed whenever
 * any target fails, and raises Completed when a target completes and every target now reports
 * completed. Progress is the average of the targets' progress. Subclasses can override the
 * completion and progress rules through the virtual getters and setters; the setters do nothing in
 * this base.
 */
using System;
using System.Collections.Generic;

public class Objective : DataItem {
	public event Action<Objective> Completed;
	public event Action<Objective> Failed;
	public bool isCompleted {
		get {
			return this._GetIsCompleted();
		}
		set {
			this._SetIsCompleted(value);
		}
	}
	
	public float progress {
		get {
			return this._GetProgress();
		}
		set {
			this._SetProgress(value);
		}
	}
	
	public bool canRevertToFailed {
		get {
			return this._canRevertToFailed;
		}
	}
	
	public ObjectiveTarget[] targets {
		get {
			return this._objectiveTargets.ToArray();
		}
	}
	
	private bool _canRevertToFailed;
	private List<ObjectiveTarget> _objectiveTargets;
	
	public Objective(string idIn, bool canRevertToFailedIn = false) : base(idIn) {
		this._objectiveTargets = new List<ObjectiveTarget>();
		this._canRevertToFailed = canRevertToFailedIn;
	}

	public void AddTarget(ObjectiveTarget objectiveTarget) {
		// Handlers are attached before Initialize runs, so events it raises reach this objective.
		this._AddTargetEventHandlers(objectiveTarget);
		this._objectiveTargets.Add(objectiveTarget);
		objectiveTarget.Initialize(this);
	}

	protected virtual void _AddTargetEventHandlers(ObjectiveTarget objectiveTarget) {
		objectiveTarget.targetCompleted += this._HandleTargetCompleted;
		objectiveTarget.targetFailed += this._HandleTargetFailed;
	}

	protected virtual void _RemoveTargetEventHandlers(ObjectiveTarget objectiveTarget) {
		objectiveTarget.targetCompleted -= this._HandleTargetCompleted;
		objectiveTarget.targetFailed -= this._HandleTargetFailed;
	}

	protected void _OnCompleted() {
		if(this.Completed != null) {
			this.Completed(this);
		}
	}

	protected void _HandleTargetCompleted(ObjectiveTarget objectiveTarget) {
		if(this.isCompleted) {
			// Unless the objective may revert to failed, it detaches from all targets so later
			// target changes no longer raise events.
			if(!this._canRevertToFailed) {
				foreach(ObjectiveTarget target in this._objectiveTargets) {
					this._RemoveTargetEventHandlers(target);
				}
			}
			this._OnCompleted();
		}
	}

	protected void _HandleTargetFailed(ObjectiveTarget objectiveTarget) {
		if(this.Failed != null) {
			this.Failed(this);
		}
	}

	protected virtual bool _GetIsCompleted() {
		foreach(ObjectiveTarget target in this._objectiveTargets) {
			if(!target.isCompleted) {
				return false;
			}
		}
		// With no targets this returns true.
		return true;
	}

	protected virtual void _SetIsCompleted(bool val) {}

	protected virtual float _GetProgress() {
		float totalProgress = 0;
		foreach(ObjectiveTarget target in this._objectiveTargets) {
			totalProgress += target.progress;
		}
		// Example: targets at 1.0 and 0.5 give 0.75; with no targets this is 0 / 0, which yields
		// NaN.
		return totalProgress / this._objectiveTargets.Count;
	}

	protected virtual void _SetProgress(float val) {}
}
