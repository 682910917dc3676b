/*
 * Runs one fighter in a quest battle. InitializeGuard sets health, armour and attack, then starts
 * an attack loop: after a random delay, each cycle plays an attack animation, waits one second and
 * deals attackAmount to the first guard on the opposing side of the current quest. Incoming Damage
 * drains an armour pool first, and only cuts health once that pool is broken. At zero health it
 * hides the pointer, notifies the quest and destroys the object. Awake picks the male or female
 * model and its Animation, and every PlayAnimation call goes through that choice.
 */
using UnityEngine;
using System.Collections;

public class QuestGuard : GameMaster {

	public bool enemy = false;
	public bool king = false;
	public bool wizard =false;
	public bool doctor = false;
	public bool archer = false;
	public bool merchant = false;

	public float baseAttack;
	public float baseArmour = 0f;

	public Transform male;
	public Transform female;
	public bool dontLetDie =false;
	public QuestEntity questEntity;

	// Animations
	public Animation maleAnimator;
	public Animation femaleAnimator;
	public Animation activeAnimator;

	bool isMale = false;
	float maxHealth;
	public float health;
	float armourAmount;
	float maxArmourAmount;
	float armour = 0f;
	float attack = 0f;
	float attackAmount;
	float newBaseAttack;
	HUDText hudText;
	public Transform hudTextHolder;
	bool armourBroken = false;
	private bool canAttackNow =false;
	public Transform pointer;
	

	
	/// <summary>
	/// Stays false until SetToAttackIfPossible is called, so a new guard only idles.
	/// </summary>
	private bool CanAttackNow () {
		return canAttackNow;
	}
	
	/// <summary>
	/// King, archer and wizard use the relaxed idle; every other guard uses the combat idle.
	/// </summary>
	public void SetIdle () {
		if (king) {
			PlayAnimation("micro_idle");
		} else if (archer) {
			PlayAnimation("micro_idle");
		} else if (wizard) {
			PlayAnimation("micro_idle");
		} else {
			PlayAnimation("micro_idle_combat");
		}
	}

	/// <summary>
	/// Each call overwrites the flag. A guard that is not first keeps attacking only if it is an
	/// archer or wizard.
	/// </summary>
	public void SetToAttackIfPossible (bool first) {
		if (first) {
			canAttackNow = true;
		} else if (archer) {
			canAttackNow = true;
		} else if (wizard) {
			canAttackNow = true;
		} else {
			canAttackNow = false;
		}
	}

	/// <summary>
	/// number is 1 to 3, so other guards play micro_attack01, 02 or 03.
	/// </summary>
	void StartAttackAnim (int number) {
		if (GetGameManager().GetCurrentQuest().CanAttack() && CanAttackNow()) {
			if (wizard) {
				PlayAnimation("micro_spellcast");
			} else if (archer) {
				PlayAnimation("micro_fire_crossbow");
			} else {
				PlayAnimation("micro_attack0"+number);
			}
		}

	}

	IEnumerator AttackStartIEnumerator () {
		// The float Random.Range gives 0 to 2 seconds, so guards do not all swing at once.
		yield return new WaitForSeconds(Random.Range(0f,2f));
		StartCoroutine(AttackIEnumerator());
	}
	
	IEnumerator AttackIEnumerator () {
		// The number is picked once per cycle, so both animation plays in a cycle use the same
		// one.
		int number = Random.Range(0,3)+1;
		
		if (GetGameManager().GetCurrentQuest().CanAttack()) {
			if (CanAttackNow () ) {
				StartAttackAnim(number);
			} else {
				SetIdle();
			}
		}
		yield return new WaitForSeconds(1f);
		// Both gates are checked again after the wait. If the quest stops allowing attacks during
		// that second, no damage is dealt.
		if (GetGameManager().GetCurrentQuest().CanAttack()) {
			if (CanAttackNow () ) {
				StartAttackAnim (number);
				GetSoundManager().PlaySwordSound();
				ShowMessage("-"+ConvertNumberToNiceNumber(attackAmount,false));
				if (enemy) {
					GetGameManager().GetCurrentQuest().GetFirstQuestGuard().Damage(attackAmount);
				} else {
					GetGameManager().GetCurrentQuest().GetFirstEnemyGuard().Damage(attackAmount);
				}
			} else {
				SetIdle();
			}
		}
		// A new copy is started each cycle, so the loop runs until the GameObject is destroyed.
		StartCoroutine(AttackIEnumerator());
	}
	
	
	
	
	
	
	
	// ANIMATION
	public void PlayAnimation (string animationName) {
		// A guard with neither model assigned has no animator, so animation calls do nothing.
		if (activeAnimator != null) {
			activeAnimator.Play( animationName);
		}
	}
	
	public void InitializeGuard (bool isEnemy, float newHealth, float newAttack) {
		enemy = isEnemy;
		// maxHealth must be set before ResetArmourAmount, because the armour pool is derived from
		// it.
		SetMaxHealth(newHealth);
		health = maxHealth;
		// Armour and attack go back to the inspector base values, dropping any earlier increases.
		armour = baseArmour;
		attack = baseAttack;
		newBaseAttack = newAttack;

		SetAttack();
		ResetArmourAmount();
		armourBroken = armourAmount <= 0f;
		StartCoroutine(AttackStartIEnumerator());
	}
	
	public void SetAttack () {
		// Each attack level adds 10% to newBaseAttack. For example, 20 with attack 3 gives 20 *
		// 1.3 = 26.
		attackAmount =  newBaseAttack * (1+ attack/10f);
	}
	
	
	
	
	
	public void SetMaxHealth (float amount){
		maxHealth = amount;
	}
	
	public void IncreaseArmour () {
		armour += 1;
		// Refills the pool to its new, larger maximum, which also clears a broken state.
		ResetArmourAmount();
	}
	public void IncreaseAttack () {
		attack += 1;
		SetAttack();
	}
	
	public void SetHealth (float amount) {
		health = amount;
	}
	
	public float GetHealth () {
		return health;
	}
	
	public void ResetArmourAmount () {
		// Each armour level adds 10% of max health. For example, maxHealth 200 and armour 2 give
		// 40; armour 0 gives 0 and counts as broken at once.
		maxArmourAmount = maxHealth / 10f * armour;
		armourAmount = maxArmourAmount;
		armourBroken = armourAmount <= 0f;
	}
	
	public float GetHealthAsAPercentage () {
		// For example, 50 of 200 gives 0.25.
		return (health/maxHealth);
	}
	
	
	public float GetArmourAsAPercentage () {
		// Returning 0 when broken hides the negative armourAmount an oversized hit leaves behind,
		// and it avoids 0/0 when the pool maximum is 0.
		if (armourBroken) {
			return 0f;
		}
		
		return (armourAmount/maxArmourAmount);
	}
	
	public void DamageArmour (float amount) {
		// Surplus damage is not passed on to health. With 5 armour, a hit of 20 leaves armour at
		// -15 and health unchanged.
		armourAmount -= amount;
		if (armourAmount <= 0f) {
			armourBroken = true;
		}
	}
	
	public void Damage (float amount) {
		
		if (!armourBroken) {
			DamageArmour(amount);
		} else {
			// Health can go below zero; any value at or under 0 counts as dead.
			health -= amount;
			
			if (health <= 0f) {
				GetSoundManager().PlayDeadSound();
				PlayAnimation("micro_death02");
				
				TurnOffPointer();
				StartCoroutine(DeathIEnumerator());
				
				// Enemies report EnemyDead and party guards report GuardDead, so the quest can
				// count each side.
				if (enemy) {
					GetGameManager().GetCurrentQuest().EnemyDead();
				} else if (!enemy) {
					GetGameManager().GetCurrentQuest().GuardDead();
				}
			} 
		}
		
	}
	
	IEnumerator DeathIEnumerator() {
		// It waits one second only when an animator exists, giving micro_death02 time to play;
		// otherwise the object is removed at once.
		if (activeAnimator != null) {
			yield return new WaitForSeconds(1f);
		}
		Destroy (this.gameObject);
	}
	
	void Awake () {
		if (male != null & female != null) { // MALE & FEMALE BAR PEOPLE
			// The integer Range has an exclusive upper bound, so this is an even choice between 0
			// and 1.
			if (UnityEngine.Random.Range(0,2) == 0) {
				isMale =true;
				male.gameObject.SetActive(true);
				female.gameObject.SetActive(false);
				activeAnimator = maleAnimator;
			} else {
				isMale = false;
				male.gameObject.SetActive(false);
				female.gameObject.SetActive(true);
				activeAnimator = femaleAnimator;
			}
		} else if (male != null) { // MALE ONLY CHARACTERS
			// With a single model, its active state is left as set in the scene.
			isMale = true;
			activeAnimator = maleAnimator;
		} else if (female != null) { // FEMALE ONLY CHARACTERS
			isMale = false;
			activeAnimator = femaleAnimator;
		}
		// The pointer starts hidden; TurnOnPointer is the only code that shows it.
		TurnOffPointer();
	}
	
	

	public void TurnOffPointer () {
		if (pointer != null) {
			pointer.gameObject.SetActive(false);
		}
	}
	
	public void TurnOnPointer () {
		if (pointer != null) {
			pointer.gameObject.SetActive(true);
		}
		
	}

	
	void Start () {
		// Without a holder, hudText stays null and ShowMessage does nothing.
		if (hudTextHolder != null) {
			hudText = GetHudTextManager().AddSoldierText(hudTextHolder).GetComponent<HUDText>();
		}
		
	}
	
	public void ShowMessage (string message) { 
		if (hudText != null) {
			hudText.Add(message, Color.white, 0.3f);
		}
	}
	
	
	
	
	public bool IsMaxHealth(){
		// This is exact float equality, so any hit, even a fractional one, makes it false until
		// SetToMaxHealth.
		if (health == maxHealth) {
			return true;
		}
		return false;
	}
	
	public float GetArmour () {
		return armour;
	}
	public float GetAttack () {
		return attack;
	}
	
	public void SetToMaxHealth () {
		health = maxHealth;
	}
	
}
