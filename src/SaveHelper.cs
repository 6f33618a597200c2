/*
 * Stores every value twice in PlayerPrefs as strings: once under EncryptStr of the key with
 * EncryptStr of the value, and once with the control variants of both. A key counts as present
 * only when both entries exist and decrypt to the same text. The Load methods return their default
 * when it is absent or does not parse. Writes stay in PlayerPrefs memory until WriteToDisc calls
 * PlayerPrefs.Save.
 */
using UnityEngine;

public class SaveHelper
{
	public SaveHelper()
	{
	}
	
	
	public static void DeleteAllKeys()
	{
		// This clears all PlayerPrefs entries, including any that this class did not write.
		PlayerPrefs.DeleteAll();
	}
	
	public static void WriteToDisc() {
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Example: after SaveInt("k", 42), both entries decrypt to "42" and this returns true. If
	/// either entry is missing, or they decrypt differently, it returns false and every Load falls
	/// back to its default.
	/// </summary>
	public static bool HasKey(string key) {
		string codeKey = StringEncryptor.EncryptStr(key);
		string controlKey = StringEncryptor.EncryptStrControl(key);
		bool hasCode = PlayerPrefs.HasKey(codeKey);
		bool hasControl =PlayerPrefs.HasKey(controlKey);
		if(hasCode && hasControl) {
			string codedVal = StringEncryptor.DecryptStr(PlayerPrefs.GetString(codeKey));
			string controlVal= StringEncryptor.DecryptStrControl(PlayerPrefs.GetString(controlKey));
			if(codedVal == controlVal) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	
	public static void SaveString(string key, string value) {
		// The two writes must stay paired: saving only one side would make HasKey reject the key
		// on the next load.
		PlayerPrefs.SetString(StringEncryptor.EncryptStr(key), StringEncryptor.EncryptStr(value));
		PlayerPrefs.SetString(StringEncryptor.EncryptStrControl(key), StringEncryptor.EncryptStrControl(value));
	}
	
	public static void SaveInt(string key, int value) {
		PlayerPrefs.SetString(
			StringEncryptor.EncryptStr(key), StringEncryptor.EncryptStr(value.ToString()));
		PlayerPrefs.SetString(
			StringEncryptor.EncryptStrControl(key), StringEncryptor.EncryptStrControl(value.ToString()));
	}
	
	public static void SaveFloat(string key, float value) {
		PlayerPrefs.SetString(
			StringEncryptor.EncryptStr(key), StringEncryptor.EncryptStr(value.ToString()));
		PlayerPrefs.SetString(
			StringEncryptor.EncryptStrControl(key), StringEncryptor.EncryptStrControl(value.ToString()));
	}
	
	public static void SaveBool(string key, bool value) {
		PlayerPrefs.SetString(
			StringEncryptor.EncryptStr(key), StringEncryptor.EncryptStr(value.ToString()));
		PlayerPrefs.SetString(
			StringEncryptor.EncryptStrControl(key), StringEncryptor.EncryptStrControl(value.ToString()));
	}
	
	public static string LoadString(string key, string defaultValue) {
		if(HasKey(key)) {
			return StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key)));
		} else {
			return defaultValue;
		}
	}
	
	public static int LoadInt(string key, int defaultValue) {
		if (HasKey(key)) {
			int result;
			// The value is parsed from the main entry only; a string that is not an int gives
			// defaultValue, not an exception.
			if(int.TryParse(StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key))), out result)) {
				return result;
			} else {
				return defaultValue;
			}
		} else {
			return defaultValue;
		}
	}
	
	public static float LoadFloat(string key, float defaultValue) {
		if (HasKey(key)) {
			float result;
			if(float.TryParse(StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key))), out result)) {
				return result;
			} else {
				return defaultValue;
			}
		} else {
			return defaultValue;
		}
	}
	
	public static bool LoadBool(string key, bool defaultValue) {
		if (HasKey(key)) {
			bool result;
			if(bool.TryParse(StringEncryptor.DecryptStr(PlayerPrefs.GetString(StringEncryptor.EncryptStr(key))), out result)) {
				return result;
			} else {
				return defaultValue;
			} 
		} else {
			return defaultValue;
		}
	}
	
}
