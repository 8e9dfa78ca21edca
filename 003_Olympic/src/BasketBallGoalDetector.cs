/*
 * Decides what a ball leaving this trigger scored. It is a goal only if the ball touched both goal
 * lines. The result, with the ball's fever flag, goes to the game system, and then the ball is
 * marked processed.
 */
using UnityEngine;

public class BasketBallGoalDetector : MonoBehaviour {
	void OnTriggerExit( Collider other ) {
		if( other.CompareTag( "ball" ) ) {
			BasketBall ball = other.gameObject.GetComponent<BasketBall>();
			if( ball != null ) {
				ProcessBall( ball );
			}
		}
	}

	private void ProcessBall( BasketBall ball ) {
		bool isGoal = ( ball.GetCollisionTagCount( "goalline1" ) > 0 && ball.GetCollisionTagCount( "goalline2" ) > 0 );
		if( isGoal ) {
			BasketBallDefine.GoalType goalType = BasketBallDefine.GoalType.Normal;
			if( ball.GetCollisionTagCount( "backboard" ) > 0 ) {
				goalType = BasketBallDefine.GoalType.Backboard;
			} else if( ball.GetCollisionTagCount( "ring" ) <= 1 ){
				goalType = BasketBallDefine.GoalType.Clean;
			}
			BasketBallGameSystem.Instance.Goal( ball.IsFever, goalType );
		} else {
			BasketBallGameSystem.Instance.NoGoal( ball.IsFever );
		}

		ball.Processed();
	}
}
