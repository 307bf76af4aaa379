using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Picks which friend scores to show so markers keep clear of each other and of checkpoint heights.
/// </summary>
public class FriendScoresFilter {
	
	// list and array data types used with filter
	private List<ScoreData> _sortedScores		= null;

	/// "magic heights" designed to not have nice round numbers

	// it is too hard to guess how high the height level actually is, but you can get fairly close
	// if your score is at a level height then the friend score for your score will still show next to the level height
	// thus we need to stay away from our score by at least 20
	private int _MIN_DIFFERENCE_WITH_CHECKPOINTS	= 20;

	// friend's scores can never be within 50 points of our score
	private int _MIN_DIFFERENCE_WITH_TOP_SCORE		= 50;

	// friend's scores can never be within 250 points of another friend score
	private int _MIN_DIFFERENCE_BETWEEN_SCORES		= 250;

	/* Public API
	----------------------------------------------*/
	public List<ScoreData> FilterFriendScores( ScoreData[] scores ) {

		// create a scores display list
		List<ScoreData> displayList					= new List<ScoreData>();

		// move scores into list and sort it with our custom comparer
		// we'll be doing a lot of filtering and random access read / remove operations
		// both those operations are as efficient or more efficient with a list
		_sortedScores								= new List<ScoreData>( scores );
		// Ascending order, highest last. List.Sort is unstable, so equal scores have no fixed
		// order.
		_sortedScores.Sort( sortFriendScoresByScore() );

		// remove the scores that are too close to checkpoints
		_filterByCheckpointHeights();

		// show the friends that are closest to our score
		if( _sortedScores.Count > 0 ) {

			// never show a score that is too close to our player score
			ScoreData topFriendScoreData = _sortedScores[ _sortedScores.Count - 1 ];

			// add and remove
			displayList.Add( topFriendScoreData );
			// The top score is always shown, and scores less than 50 below it are dropped.
			_removeLowerScores( topFriendScoreData, _MIN_DIFFERENCE_WITH_TOP_SCORE );
			// Removed only after its neighbours, because the removal helpers locate it with
			// IndexOf.
			_sortedScores.Remove( topFriendScoreData );

			// get the player's previous score
			int playerScore = (int) Singleton<VarManager>.Instance.GetVar<float>("Score_MaxOverall");

			// show a higher score if the player has a new high score
			if( playerScore < topFriendScoreData.score ) {
				// Shows the lowest remaining score above the player's best, with a spacing of 250
				// on both sides.
				for( int index = 0; index < _sortedScores.Count; index++ ) {
					ScoreData scoreData	= _sortedScores[index];
					if( scoreData.score > playerScore ) {

						// add and remove
						displayList.Add( scoreData );
						_removeLowerScores( scoreData, _MIN_DIFFERENCE_BETWEEN_SCORES );
						_removeHigherScores( scoreData, _MIN_DIFFERENCE_BETWEEN_SCORES );
						_sortedScores.Remove( scoreData );
						break;
					}
				}
			}
		
			// show the remaining scores that don't overlap each other
			while( _sortedScores.Count > 0 ) {

				// select a random index
				int index				= Random.Range( 0, _sortedScores.Count );
				// Random pick, so the shown set can differ between calls; only the spacing rule
				// holds.
				ScoreData scoreData		= _sortedScores[ index ];

				// add and remove
				displayList.Add( scoreData );
				_removeLowerScores( scoreData, _MIN_DIFFERENCE_BETWEEN_SCORES );
				_removeHigherScores( scoreData, _MIN_DIFFERENCE_BETWEEN_SCORES );
				_sortedScores.Remove( scoreData );
			}
		}

		// Not sorted: the top score first, then the optional next target, then the random picks.
		return displayList;
	}

	/* Filter Methods
	----------------------------------------------*/
	private void _filterByCheckpointHeights() {

		// nothing to filter
		if( _sortedScores.Count == 0 ) {
			return;
		}

		// cache a best score (use the last since list is sorted)
		ScoreData topFriendScoreData = _sortedScores[ _sortedScores.Count - 1 ];

		// determine the maximum height we could have reached (max + 20) and convert into a world level
		int heighestPossibleLevel = ( topFriendScoreData.score + _MIN_DIFFERENCE_WITH_CHECKPOINTS ) / Singleton<SettingsManager>.Instance.heightToScoreFactor;

		// get the heights up to an including the heighestPossibleLevel
		List<int> levelHeights = Singleton<TowerLevelManager>.Instance.GetTowerLevelHeights( heighestPossibleLevel );

		// convert the level heights into score values
		List<int> levelHeightScores	= new List<int>();
		for( int index = 0; index < levelHeights.Count; index++ ) {
			// Example with a factor of 10: a top score of 985 reaches level (985 + 20) / 10 = 100,
			// and each level height times 10 is its score.
			levelHeightScores.Add( levelHeights[index] * Singleton<SettingsManager>.Instance.heightToScoreFactor );
		}

		// remove scores that are too close to a checkpoint score
		for( int index = 0; index < levelHeightScores.Count; index++ ) {

			// Earlier checkpoints may already have emptied the list.
			if( _sortedScores.Count > 0 ) {
				
				// find score that is closest to level height score

				// begin with the first one
				int bestIndex			= 0;
				ScoreData closestScore	= _sortedScores[ bestIndex ];
				int closestDistance		= Mathf.Abs( levelHeightScores[index] - closestScore.score );

				// check remaining list
				for( bestIndex = 1; bestIndex < _sortedScores.Count; bestIndex++ ) {
					
					ScoreData scoreData = _sortedScores[ bestIndex ];
					int distance		= Mathf.Abs( levelHeightScores[index] - scoreData.score );
					
					if( distance < closestDistance ) {
						closestDistance = distance;
						closestScore	= scoreData;
					} else {
						// The list is ascending, so once the distance grows no later score is
						// closer.
						break;	// since list is sorted we can break out of this loop
					}
				}

				// remove surrounding scores
				int closestScoreDifferenceFromCheckpoint	= levelHeightScores[ index ] - closestScore.score;
				// These windows together are the checkpoint ± 20. Example: checkpoint 500, closest
				// 490, d = 10 removes scores above 480 and below 520.
				_removeLowerScores( closestScore, _MIN_DIFFERENCE_WITH_CHECKPOINTS - closestScoreDifferenceFromCheckpoint );
				_removeHigherScores( closestScore, _MIN_DIFFERENCE_WITH_CHECKPOINTS + closestScoreDifferenceFromCheckpoint );

				// only remove closest score if it's too close to this height score
				if( closestDistance < _MIN_DIFFERENCE_WITH_CHECKPOINTS ) {
					// The closest score itself goes only when it is strictly within 20.
					_sortedScores.Remove( closestScore );
				}
			}
		}
	}

	/* Utilities
	----------------------------------------------*/
	private void _removeLowerScores( ScoreData startScoreData, int scoreDifference ) {
		
		// find start score
		int startIndex 				= _sortedScores.IndexOf( startScoreData );
		// If the start is missing, IndexOf gives -1, the loop never runs and nothing is removed.
		int endIndex 				= startIndex - 1;
		
		// work our way down the list until we reach scores that are far enough away to be acceptable
		int removalCount			= 0;
		for( ; endIndex >= 0; endIndex-- ) {
			
			// calculate distance
			ScoreData compScoreData	= _sortedScores[endIndex];
			
			// Strict less-than: a score exactly scoreDifference away stays. A difference of zero
			// or less removes nothing.
			if( startScoreData.score - compScoreData.score < scoreDifference ) {
				removalCount++;
			} else {
				break;
			}
		}
		
		if( removalCount > 0 ) {
			// The removed scores form the block just below the start.
			_sortedScores.RemoveRange( startIndex - removalCount, removalCount );
		}
	}
	
	private void _removeHigherScores( ScoreData startScoreData, int scoreDifference ) {
		
		// find start score
		int startIndex 				= _sortedScores.IndexOf( startScoreData );
		// The start must still be in the list; IndexOf returning -1 would make the scan begin at
		// index 0.
		int endIndex 				= startIndex + 1;
		
		// work our way up the list until we reach scores that are far enough away to be acceptable
		int removalCount			= 0;
		for( ; endIndex < _sortedScores.Count; endIndex++ ) {
			
			// calculate distance
			ScoreData compScoreData	= _sortedScores[endIndex];
			
			if( compScoreData.score - startScoreData.score < scoreDifference ) {
				removalCount++;
			} else {
				break;
			}
		}
		
		if( removalCount > 0 ) {
			_sortedScores.RemoveRange( startIndex + 1, removalCount );
		}
	}

	/* Static Methods
	----------------------------------------------*/
	public static IComparer<ScoreData> sortFriendScoresByScore() {
		return new SortFriendScoresByScoreHelper();
	}

	// comparer class
	private class SortFriendScoresByScoreHelper : IComparer<ScoreData> {

		/// <summary>
		/// Orders ascending by score.
		/// </summary>
		public int Compare( ScoreData scoreDataA, ScoreData scoreDataB ) {

			if( scoreDataA.score > scoreDataB.score ) {
				return 1;
			} else if( scoreDataA.score < scoreDataB.score ) {
				return -1;
			} else {
				return 0;
			}
		}
	}
}
