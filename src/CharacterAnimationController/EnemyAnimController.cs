/*
 * Drives an enemy's Unity Animator by writing its bool, integer and speed parameters. initialize
 * must run first, because every other method uses the stored Animator. Each do-method sets the
 * playback speed, raises one state flag and lowers most of the others, so the controller graph
 * sees one requested state at a time. The flags it leaves alone are noted on the methods below.
 * checkIfHit reads the state actually playing, while getHit and getIdle only read back the flags,
 * so callers can wait out hit reactions either way.
 */
using UnityEngine;

namespace CharacterAnimationController
{
	public class EnemyAnimController : MonoBehaviour, ICharacterAnimationController
	{
		/// <summary>
		/// Set only by initialize; any call made before it throws NullReferenceException on this
		/// field.
		/// </summary>
		private	Animator	animController;

		/// <summary>
		/// The speed set here holds only until the next do-method or setHitFalse, since each of
		/// them writes speed again.
		/// </summary>
		public void initialize(Animator animController, float animationSpeed)
		{
			this.animController = animController;
			this.animController.speed = animationSpeed;
		}
    /// <summary>
    /// Looks only at layer 0 and only at its current state, not the next state in a transition. It
    /// can therefore differ from getHit, which reports the isHit flag whether or not the hit clip
    /// has started.
    /// </summary>
    public bool checkIfHit()
		{
		// Each IsName call fetches the state info again, and the || chain stops at the first
		// match.
		if((this.animController.GetCurrentAnimatorStateInfo(0).IsName("SimpleHit")) || (this.animController.GetCurrentAnimatorStateInfo(0).IsName("Roar")) || (this.animController.GetCurrentAnimatorStateInfo(0).IsName("TakeOneStepback")))
            return true;    
        return false;
		}


    /// <summary>
    /// Writes "AnimType", a different parameter from the "RandomNum" that doIdle, doHit and
    /// doAttack write.
    /// </summary>
    public void setRandomNumber(int randomNumber)
    {
        animController.SetInteger("AnimType", randomNumber);
    }

		/// <summary>
		/// Neither isGrowl nor isJumpFromWindow is cleared here, so a growl or window jump flag
		/// raised earlier stays raised through the walk.
		/// </summary>
		public void doWalk(float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isWalk", true);
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",false);
		}

		/// <summary>
		/// rand is written to "RandomNum" along with the flags, so the idle transition can read
		/// both in the same update.
		/// </summary>
		public void doIdle(float animationSpeed, int rand)
		{
		this.animController.speed = animationSpeed;
            this.animController.SetBool("isIdle", true);
            this.animController.SetBool("isWalk", false);
            this.animController.SetBool("isHit", false);
            this.animController.SetBool("isAttack", false);
            this.animController.SetBool("isRun", false);
            this.animController.SetBool("isDead", false);
            this.animController.SetInteger("RandomNum", rand);
            this.animController.SetBool("isFallFromCeiling" , false);
            this.animController.SetBool("isFromGround" , false);
            this.animController.SetBool("isCrawl", false);
            this.animController.SetBool("onGround",false);
            this.animController.SetBool("isLegShot",false);
		}

    /// <summary>
    /// isHit stays raised until setHitFalse or another do-method lowers it; getHit reads it back in
    /// the meantime.
    /// </summary>
    public void doHit(float animationSpeed, int rand)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isHit", true);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isCrawl", false);
        this.animController.SetBool("onGround",false);
        this.animController.SetInteger("RandomNum", rand);
        this.animController.SetBool("isFromGround",false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isLegShot",false);
    }
    /// <summary>
    /// Reads the flag, not the playing state, so it returns true as soon as doHit runs, even before
    /// the hit clip starts.
    /// </summary>
    public bool getHit()
    {
        return this.animController.GetBool("isHit");
    }
    public bool getIdle()
    {
        return this.animController.GetBool("isIdle");
    }

    /// <summary>
    /// Forces "RandomNum" to 1, overwriting any value left by doIdle or doHit, before the attack
    /// flag is raised.
    /// </summary>
    public void doAttack(float animationSpeed)
    {
        this.animController.SetInteger("RandomNum",1);
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", true);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",false);
    }
		public void doRun(float animationSpeed)
		{
		this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", true);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",false);
		}

		/// <summary>
		/// Like the other state setters, it leaves isGrowl and isJumpFromWindow as they were.
		/// </summary>
		public void doDead(float animationSpeed)
		{
		this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", true);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",false);
		}
		/// <summary>
		/// Only this method writes isGrowl, and none of the do-methods here lowers it again. Only
		/// setAnimation can reset it.
		/// </summary>
		public void doGrowl(float animationSpeed)
		{
			this.animController.speed = animationSpeed;
			this.animController.SetBool("isIdle", false);
			this.animController.SetBool("isWalk", false);
			this.animController.SetBool("isAttack", false);
			this.animController.SetBool("isRun", false);
			this.animController.SetBool("isHit", false);
			this.animController.SetBool("isDead", false);
			this.animController.SetBool("isGrowl", true);
			this.animController.SetBool("isFallFromCeiling" , false);
			this.animController.SetBool("isFromGround" , false);
			this.animController.SetBool("isCrawl",false);
			this.animController.SetBool("onGround",false);
			this.animController.SetBool("isLegShot",false);
		}
    /// <summary>
    /// Unlike most do-methods, it leaves onGround untouched, so an onGround raised by
    /// doFallOnGround stays true during this fall.
    /// </summary>
    public void doFallDown(float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , true);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("isLegShot",false);
    }
    /// <summary>
    /// onGround raised here is lowered by the next call to doWalk, doIdle, doHit, doAttack, doRun,
    /// doDead, doGrowl, doFallFromWindow, doLegShot or doFromGround.
    /// </summary>
    public void doFallOnGround(float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        // Only this method clears isJumpFromWindow, which doFallFromWindow sets.
        this.animController.SetBool("isJumpFromWindow" , false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("onGround",true);
        this.animController.SetBool("isLegShot",false);
        this.animController.SetBool("isCrawl",false);
    }
		/// <summary>
		/// isJumpFromWindow raised here survives every other do-method except doFallOnGround.
		/// </summary>
		public void doFallFromWindow(float animationSpeed)
		{
		this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isJumpFromWindow" , true);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",false);
		}
    public void doLegShot(float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",true);
    }
    public void doFromGround(float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isFallFromCeiling" , false);
        this.animController.SetBool("isFromGround" , true);
        this.animController.SetBool("isCrawl",false);
        this.animController.SetBool("onGround",false);
        this.animController.SetBool("isLegShot",false);
    }
    /// <summary>
    /// Leaves onGround untouched, so a crawl started right after doFallOnGround still has onGround
    /// true.
    /// </summary>
    public void doCrawl(float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isCrawl", true);
        this.animController.SetBool("isWalk", false);
        this.animController.SetBool("isIdle", false);
        this.animController.SetBool("isHit", false);
        this.animController.SetBool("isAttack", false);
        this.animController.SetBool("isRun", false);
        this.animController.SetBool("isDead", false);
        this.animController.SetBool("isLegShot",false);
        this.animController.SetBool("isFromGround" , false);
        this.animController.SetBool("isFallFromCeiling" , false);
    }
    /// <summary>
    /// Changes only speed and isHit. All other flags keep the values the last do-method left.
    /// </summary>
    public void setHitFalse (float animationSpeed)
    {
        this.animController.speed = animationSpeed;
        this.animController.SetBool("isHit" , false);
    }
    /// <summary>
    /// Writes any bool parameter by name, bypassing the mutual clearing the do-methods perform.
    /// Attack uses it to lower isAttack during its cooldown.
    /// </summary>
    public void setAnimation(string name, bool value){
    
        animController.SetBool(name,value);

    }
}
}
