/*
 * Holds tutorial keys, most prefixed TUTORIAL_, with RETURNING_USER as the only full key lacking
 * that prefix, plus two underscore-led endings.
 */
using UnityEngine;

public class TutorialName
{
	public const string CONTROLS = "TUTORIAL_CONTROLS";
	public const string MANA = "TUTORIAL_MANA";
	public const string MISSIONS = "TUTORIAL_MISSIONS";
	public const string PETRIFY_MAGIC = "TUTORIAL_PETRIFY_MAGIC";
	public const string GOLDEN_MAGIC = "TUTORIAL_GOLDEN_MAGIC";
	public const string TOWER_PIECE_MAGIC = "TUTORIAL_TOWER_PIECE_MAGIC";
	public const string SHAPE_SHIFTER_MAGIC = "TUTORIAL_SHAPE_SHIFTER_MAGIC";
	public const string ENDLESS = "TUTORIAL_ENDLESS";
	public const string GAME_COMPLETED = "TUTORIAL_GAME_COMPLETED";
	public const string RETURNING_USER = "RETURNING_USER";
	public const string TUTORIAL_EXPLANATION_PANEL = "TUTORIAL_EXPLANATION_PANEL";
	/// <summary>
	/// Appended to a tutorial key, this ending gives, for example, TUTORIAL_MANA_TEXT.
	/// </summary>
	public const string TEXT = "_TEXT";
	public const string INSTRUCTIONS = "_INSTRUCTIONS";
}
