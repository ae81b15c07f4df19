/*
 * Acts as an autopilot that follows the character 6 units ahead and makes it jump whenever it
 * falls within 0.8 of the height of the last ScoreBox this object touched. It finds the object
 * named Character if none is assigned, and acts only while that character is simulating and
 * AIEnabled is true.
 */
using UnityEngine;

public class CharacterAIController : MonoBehaviour 
{

	public Transform characterTransform;
	private Character playerCharacter;
	public bool AIEnabled = true;

	private Transform theTransform;
	private float xOffset = 6f;
	private float nextTargetY;

	private const float JUMP_BUFFER = 0.8f;

	// Use this for initialization
	void Start () 
	{
		theTransform = transform;
		if(characterTransform == null)
		{
			GameObject characterGO = GameObject.Find("Character");
			characterTransform = characterGO.transform;
		}
		playerCharacter = characterTransform.GetComponent<Character>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(characterTransform != null && AIEnabled && playerCharacter.characterState == CharacterState.Simulating)
		{
			var theVec = characterTransform.position;
			theVec.x += xOffset;
			theTransform.position = theVec;

			// With a target y of 2.0, jumps fire once the character drops below 2.8.
			if(theTransform.position.y - JUMP_BUFFER < nextTargetY)
			{
				playerCharacter.Jump();
			}
		}
	}

	void OnTriggerEnter(Collider iCollider)
	{
		if(iCollider.name == "ScoreBox")
		{
			nextTargetY = iCollider.transform.position.y;
		}
	}

}
