/*
 * Runs ICommand objects one after another, starting each only when the previous one reports back
 * through its callbacks. _NextCommand subscribes to the current command and executes it. The
 * success handler advances _currentCommandIndex and recurses, while a failure of a necessary
 * command stops the queue and reports through errorCallback. Nothing runs until Start sets
 * _started. In continuous mode, AddCommand also runs new commands at once when the queue is
 * started and idle, so the queue can be fed over time.
 */
using System.Collections.Generic;

public class CommandQueue {
	/// <summary>
	/// Pairs a command with whether its failure should halt the queue; an unnecessary command's
	/// failure is routed to the success handler instead.
	/// </summary>
	private struct CommandObject {
		public ICommand command;
		public bool necessary;

		public CommandObject(ICommand commandIn, bool necessaryIn) {
			this.command = commandIn;
			this.necessary = necessaryIn;
		}
	}

	public bool continuous;

	private List<CommandObject> _queue;

	private int _currentCommandIndex;

	private bool _started;

	private bool _executing;

	private bool _finished;

	public event CommandCallback resultCallback;

	public event CommandCallback errorCallback;

	public CommandQueue(bool continuousIn = false, CommandCallback resultCallbackIn = null, CommandCallback errorCallbackIn = null) {
        this._queue = new List<CommandObject>();
		this.continuous = continuousIn;
        this.resultCallback += resultCallbackIn;
        this.errorCallback += errorCallbackIn;
		this.Reset();
    }
	
	public void AddCommand(ICommand command, bool necessary = true) {
		this._queue.Add(new CommandObject(command, necessary));
		// When _finished is set, the index still points at the command that ended the run, so it
		// moves one step onward before running; e.g. two completed commands leave index 1, and
		// adding a third gives 1 < 2, so index becomes 2.
		if(this.continuous && !this._executing) {
			if(this._finished && this._currentCommandIndex < this._queue.Count - 1) {
				++this._currentCommandIndex;
				this._finished = false;
			}
			this._NextCommand();
		}
	}
	
	public void Start() {
		this._started = true;
		// Outside continuous mode each Start replays the queue from its first command.
		if(!this.continuous) {
			this.Reset();
			this._NextCommand();
		}
		else if(!this._executing && this._currentCommandIndex < this._queue.Count) {
			this._NextCommand();
		}
	}
	
	/// <summary>
	/// Only blocks starting the next command; one already executing still completes, and its
	/// callback then stops at _NextCommand.
	/// </summary>
	public void Stop() {
		this._started = false;
	}
	
	public void Reset() {
		this._currentCommandIndex = 0;
		this._finished = false;
	}
	
	private void _NextCommand() {
		if(!this._started || this._currentCommandIndex >= this._queue.Count) {
			return;
		}
		
		this._executing = true;
		this._finished = false;
        CommandObject obj = this._queue[this._currentCommandIndex];
        ICommand command = obj.command;
        command.resultCallback += this._HandleCommandSuccess;
		if(obj.necessary) {
			command.errorCallback += this._HandleCommandFailed;
		}
		else {
			command.errorCallback += this._HandleCommandSuccess;
		}
        command.Execute();
    }
    
	private void _HandleCommandSuccess(object result) {
		this._executing = false;
        ICommand command = this._queue[this._currentCommandIndex].command;
		this._RemoveEventListeners(command);
		if(this._currentCommandIndex == this._queue.Count - 1) {
			this._finished = true;
            if(this.resultCallback != null) {
                this.resultCallback("Success");
            }
        }
		else {
			this._currentCommandIndex++;
			this._NextCommand();
		}
    }
    
	private void _HandleCommandFailed(object result) {
		this._executing = false;
		this.Stop();
		this._finished = true;
        ICommand command = this._queue[this._currentCommandIndex].command;
        this._RemoveEventListeners(command);
        if(this.errorCallback != null) {
            this.errorCallback(result);
        }
    }
    
	private void _RemoveEventListeners(ICommand command) {
        command.resultCallback -= this._HandleCommandSuccess;
        command.errorCallback -= this._HandleCommandFailed;
        command.errorCallback -= this._HandleCommandSuccess;
    }
}
