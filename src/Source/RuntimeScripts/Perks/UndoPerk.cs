/*
 * Lets the player undo the most recently placed brick while a stored undo count is above zero. It
 * records bricks as BRICK_PLACED and BRICK_REMOVED events arrive, and _ConsumePerk picks the
 * newest non-null one, sends UNDO_USED, then removes it 0.3 seconds later in _DoUndo, which spends
 * one undo. While a casting effect runs, undo is refused, and the count's own change event keeps
 * availability current.
 */
using System.Collections.Generic;
using UnityEngine;

public class UndoPerk : Perk
{
    /// <summary>
    /// Bricks in placement order, newest last; the list is replaced on every reset, so bricks from
    /// an earlier game are never undone.
    /// </summary>
    private List<Brick> _placedBricks;
    private Brick _brickToRemove;
    /// <summary>
    /// True between CAST_EFFECT_STARTED and CAST_EFFECT_COMPLETE; while set, _ConsumePerk does
    /// nothing.
    /// </summary>
    private bool _playerCasting;

    public UndoPerk()
	{
	}
    public int undoAmount = 1;
    public int undoAmountUpgrade = 2;

    protected override int GetPerkLevel()
    {
        return 1;
    }


    protected override void _ResetPerk()
    {
        _playerCasting = false;

        _CheckAvailable();

        _placedBricks = new List<Brick>();        
    }

    private void _CheckAvailable()
    {
        // Availability follows the stored count: a count of 2 gives true, 0 gives false.
        _available = (Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected) > 0);
    }

    private void Start()
    {
        _placedBricks = new List<Brick>();

        Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_REMOVED, _HandleBrickRemoved);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
        Singleton<EventManager>.Instance.AddEventListener(GameEvent.START_GAME, _HandleStartGame);
        Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.CAST_EFFECT_STARTED, _HandleCastEffectStart);
        Singleton<EventManager>.Instance.AddEventListener(CastEffectEvent.CAST_EFFECT_COMPLETE, _HandleCastEffectComplete);
        // The undo-count variable's name doubles as an event name, so any change to the count
        // re-runs _CheckAvailable.
        Singleton<EventManager>.Instance.AddEventListener(varPicker.selected, _HandleUndosChanged);
    }

    public override void OnDestroy()
    {
        // Skipped when the event manager is already gone, as during scene shutdown.
        if (Singleton<EventManager>.exists)
        {
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_REMOVED, _HandleBrickRemoved);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.BRICK_PLACED, _HandleBrickPlaced);
            Singleton<EventManager>.Instance.RemoveEventListener(GameEvent.START_GAME, _HandleStartGame);
            Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.CAST_EFFECT_STARTED, _HandleCastEffectStart);
            Singleton<EventManager>.Instance.RemoveEventListener(CastEffectEvent.CAST_EFFECT_COMPLETE, _HandleCastEffectComplete);
            Singleton<EventManager>.Instance.RemoveEventListener(varPicker.selected, _HandleUndosChanged);
        }
    }
    
    private void _HandleUndosChanged(BaseEvent evt)
    {
        _CheckAvailable();
    }

    private void _HandleStartGame(BaseEvent evt)
    {
		_ResetPerk();
    }

    private void _HandleBrickPlaced( BaseEvent evt )
    {
        Brick placedBrick = (Brick)evt.data;
        _placedBricks.Add(placedBrick);
    }

    private void _HandleBrickRemoved(BaseEvent evt)
    {
        Brick removedBrick = (Brick)evt.data;
        // List.Remove drops only the first match and ignores bricks never recorded.
        _placedBricks.Remove(removedBrick);
    }

    protected override void _ConsumePerk()
    {
        // Undo is ignored outside the GAME and INTRO states.
        if ((Singleton<StateManager>.Instance.state != "GAME") &&
            (Singleton<StateManager>.Instance.state != "INTRO"))
        {
            return;
        }
        
        if (_playerCasting)
        {
            return;
        }

        if (Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected) > 0)
        {
            // Scans from the newest brick backwards, skipping null or destroyed entries, and stops
            // at the first usable one.
            for (int bIndex = _placedBricks.Count - 1; bIndex >= 0; --bIndex)
            {
                Brick aBrick = _placedBricks[bIndex];
                if (aBrick != null)
                {
                    _brickToRemove = aBrick;

                    Singleton<EventManager>.Instance.DispatchEvent(new GameEvent(GameEvent.UNDO_USED, aBrick));

                    // Invoke finds _DoUndo by name after the delay, so renaming that method
                    // silently breaks undo.
                    Invoke("_DoUndo", .3f);

                    break;
                }
            }
        }
    }

    private void _DoUndo()
    {
        // Checked again because the brick may have been destroyed during the delay.
        if (_brickToRemove != null)
        {
            brickManager.RemoveBrick(_brickToRemove);

            Singleton<VarManager>.Instance.AddToVar<int>(varPicker.selected, -1);
            Singleton<VarManager>.Instance.AddToVar<int>("ManaUsed", 1);
            Singleton<VarManager>.Instance.AddToVar<int>("UndoUsed", 1);

            // Only the step that lands on exactly zero marks the perk used up.
            if (Singleton<VarManager>.Instance.GetVar<int>(varPicker.selected) == 0)
            {
                _OnPerkConsumed();
            }
        }
    }

    protected override void _OnPerkConsumed()
    {
        _available = false;
    }

    protected override void _DispatchUsedEvent()
    {
    }

    private void _HandleCastEffectStart( BaseEvent evt )
    {
        _playerCasting = true;
    }

    private void _HandleCastEffectComplete(BaseEvent evt)
    {
        _playerCasting = false;
    }

}
