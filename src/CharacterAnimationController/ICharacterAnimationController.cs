/*
 * Each call passes the speed to play at; initialize also binds the Animator. doIdle and doHit take
 * a rand to pick among variants, getHit and getIdle return flags, and setAnimation sets a named
 * bool directly.
 */
using UnityEngine;

namespace CharacterAnimationController
{
	/// <summary>
	/// The animation calls EnemyController and the enemy states make; EnemyAnimController
	/// implements them on an Animator.
	/// </summary>
	public interface ICharacterAnimationController
	{
		void initialize(Animator animController, float animationSpeed);
		void doWalk(float animationSpeed);
		void doIdle(float animationSpeed, int rand);
		void doHit(float animationSpeed, int rand);
		bool getHit();
		bool getIdle();
		void doAttack(float animationSpeed);
		void doRun(float animationSpeed);
		void doDead(float animationSpeed);
		void doGrowl(float animationSpeed);
		void doFallDown(float animationSpeed);
		void doFallOnGround(float animationSpeed);
		void doLegShot(float animationSpeed);
		void doFromGround(float animationSpeed);
		void doCrawl(float animationSpeed);
		void setHitFalse(float animationSpeed);
		void setAnimation(string name, bool value);
	}
}
