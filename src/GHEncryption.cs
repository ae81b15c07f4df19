/*
 * Shifts each character's code up by encryptionKey[i % length] to encrypt and down by the same
 * entry to decrypt, so decrypting an encrypted string restores it. A null input throws, and an
 * empty string yields an empty string.
 */
using UnityEngine;

public class GHEncryption : MonoBehaviour 
{
	private static int[] encryptionKey = {1, 1, 1, 1, 1, 1, 1, 1, 1};

	public static string SimpleEncrypt(string iInput)
	{
		char[] theChars = iInput.ToCharArray();

		int theKeyLength = encryptionKey.Length;

		System.Text.StringBuilder theStringBuilder = new System.Text.StringBuilder();
		for(int i = 0; i < theChars.Length; i ++)
		{
			// The sum is an int, and the cast to char wraps in unchecked code, so U+FFFF plus 1
			// becomes U+0000, which decryption maps back.
			theStringBuilder.Append( (char)(theChars[i] + encryptionKey[i%theKeyLength]) );
		}

		return theStringBuilder.ToString();
	}

	public static string SimpleDecrypt(string iInput)
	{
		char[] theChars = iInput.ToCharArray();
		
		int theKeyLength = encryptionKey.Length;
		
		System.Text.StringBuilder theStringBuilder = new System.Text.StringBuilder();
		for(int i = 0; i < theChars.Length; i ++)
		{
			theStringBuilder.Append( (char)(theChars[i] - encryptionKey[i % theKeyLength]) );
		}
		
		return theStringBuilder.ToString();
	}
}
