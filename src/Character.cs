/*
 * Drives the player's vertical flight as a state machine. While waiting it bobs in a sine wave.
 * While simulating it follows gravity-and-impulse physics with a tilt. After a hit it spins as it
 * falls, then it rests on the ground. StartRound enters simulation with an immediate jump, and
 * Reset restores the start pose and returns to waiting. During simulation a Score trigger adds a
 * point and is destroyed, while Ground or Toilet ends the round: it fills the end screen, reports
 * the score and starts the fall, and landing stops the stage and shows the end UI.
 */
using UnityEngine;

public class Character : MonoBehaviour 
{
	/// <summary>
	/// In units per second squared, so a jump with tapImpulse 17 rises for 17/45, about 0.38 s,
	/// before the velocity turns negative.
	/// </summary>
	private float gravity = -45f;
	private float tapImpulse = 17f;
	private float velocity;
	private float upAngle = 25f;
	private float angleSpeed = -90f;
	private float currentAngle;
	private Vector3 startPosition;
	private float waitDur;

	public tk2dSpriteAnimator animator;
	public AudioClip jumpSound;
	public AudioClip dieSound;

	public CharacterState characterState{get; private set;}

	void Awake()
	{
		startPosition = transform.position;
		characterState = CharacterState.WaitingToStart;
	}

	public void StartRound()
	{
		UI.instance.ActivateGameButton();
		characterState = CharacterState.Simulating;
		Jump();
	}

	public void Reset()
	{
		velocity = 1f;
		currentAngle = 0;
		transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
		transform.position = startPosition;
		animator.Play();
		waitDur = 0;
		characterState = CharacterState.WaitingToStart;
	}


	void OnTriggerEnter(Collider iCollider)
	{
		if(characterState == CharacterState.Simulating)
		{
			if(iCollider.gameObject.tag == "Score")
			{
				StageController.instance.IncreaseScore();
				Destroy(iCollider.gameObject);
			}
			else if(iCollider.gameObject.tag == "Ground" || iCollider.gameObject.tag == "Toilet")
			{
				SoundController.instance.PlaySound(dieSound);
				Debug.Log("Character collider " + iCollider.gameObject.tag);
				characterState = CharacterState.DroppingToGround;
				StageController.instance.ShakeStage(0.5f, 0.2f);
				EndGameUI.instance.SetCurrentScore(StageController.instance.Score);
				UI.instance.DeactivateGameButton();
				// The fall starts with an upward kick of 13.6 (17 × 0.8), so the character pops up
				// before it drops.
				velocity = tapImpulse * 0.8f;

				GooglePlayGamesController.instance.ReportScoresAndAchievements(StageController.instance.Score);
			}
		}

	}

	void Update()
	{
		if(characterState == CharacterState.Simulating)
		{
			if(Input.GetKeyDown(KeyCode.W))
			{
				Jump();
			}

			// The nose holds 25° while rising faster than 1, and otherwise tips down at 90°/s,
			// clamped at -80°.
			if(velocity > 1f)
			{
				currentAngle = upAngle;
			}
			else if(velocity <= 1f)
			{
				currentAngle += angleSpeed * Time.deltaTime;
				if(currentAngle < -80f)
				{
					currentAngle = -80f;
				}
			}

			transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);

			velocity += gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime * Vector3.up;
		}
		else if(characterState == CharacterState.DroppingToGround)
		{
			// Spins three times as fast, 270°/s, with no clamp, while it falls.
			currentAngle += 3f * angleSpeed * Time.deltaTime;

			transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
			
			velocity += gravity * Time.deltaTime;
			transform.position += velocity * Time.deltaTime * Vector3.up;

			Vector3 position = transform.position;
			float groundLevel = -5.82f;

			// Clamping y keeps a long frame from leaving the character below the landing height.
			if(position.y < groundLevel)
			{
				position.y = groundLevel;
				characterState = CharacterState.DeadOnGround;
				transform.position = position;
				animator.Stop();
				StageController.instance.Stop();
				UI.instance.ShowEndGameUI();
			}
		}
		else
		{
			if(characterState == CharacterState.WaitingToStart)
			{
				waitDur += Time.deltaTime;
				var position = startPosition;
				// Adds sin(2t), a bob of ±1 unit with a period of π seconds, about 3.14 s.
				position.y += (float)System.Math.Sin(2 * waitDur);
				transform.position = position;
			}
		}
	}

	public void Jump()
	{
		velocity = tapImpulse;
		SoundController.instance.PlaySound(jumpSound);
	}
}
