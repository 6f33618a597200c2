using System;
using System.Text;

/// <summary>
/// The save format's encoding: each string is XORed with a key and written as Base64. The coded
/// and the control encodings use different keys, so a value whose two copies are edited apart
/// no longer agrees. Both are deterministic, so a key always codes the same.
/// </summary>
public class StringEncryptor {
	
	private static readonly string codeKey = "t7Kq2mZx9PwR";
	private static readonly string controlKey = "Vb3nL8sQe5Hy";
	
	public static string EncryptStr(string str) {
		return Encrypt(str, codeKey);
	}
	
	public static string DecryptStr(string str) {
		return Decrypt(str, codeKey);
	}
	
	public static string EncryptStrControl(string str) {
		return Encrypt(str, controlKey);
	}
	
	public static string DecryptStrControl(string str) {
		return Decrypt(str, controlKey);
	}
	
	private static string Encrypt(string str, string key) {
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(str), key));
	}
	
	/// <summary>
	/// A value that is not Base64, as after a hand edit, decodes to null.
	/// </summary>
	private static string Decrypt(string str, string key) {
		try {
			return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(str), key));
		} catch(FormatException) {
			return null;
		}
	}
	
	private static byte[] Xor(byte[] bytes, string key) {
		for(int i = 0; i < bytes.Length; i++) {
			bytes[i] ^= (byte)(key[i % key.Length] + i);
		}
		return bytes;
	}
}
