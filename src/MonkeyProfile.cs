/*
 * Holds one monkey's saved state (unlocked flag, XP, outfit and celebration id) and keeps it in
 * PlayerPrefs. The constructor loads any stored record at once, and each later change through
 * Unlock, UpdateCelebration, GainXP or an outfit update re-saves the whole record and raises
 * onUpdated. Reset and Populate change fields without calling SetStoredProfile themselves.
 * GetCharData packs the id, outfit data and animation name into a string array.
 */
using System;
using System.Text;
using UnityEngine;

public class MonkeyProfile
{
	public event Action onUpdated;
	
	public int id;
	
	public bool isUnlocked;
	public bool isNeedingRefresh;
	
	public int xp;
	
	public Outfit outfit;
	public int celebration;
	
	private int dataId;
	/// <summary>
	/// Part of the PlayerPrefs key, so a record saved under another value here is not read; dataId
	/// 3 gives key "data3_5".
	/// </summary>
	private int dataVersion = 5;
	
	public int startXP = 20;
	
	public MonkeyProfile (int id, int dataId, int startXP)
	{
		this.id = id;
		this.dataId = dataId;
		this.startXP = startXP;
		xp = startXP;
		
		outfit = new Outfit();
		outfit.onUpdated += OnOutfitUpdated;
		
		// Runs before the id check below, so monkey 0 ends up unlocked even if its stored record
		// says locked.
		GetStoredProfile();
		
		if (id == 0) {
			isUnlocked = true;
		}
	}
	
	public void Reset ()
	{
		// The flag takes the unlocked state from before the reset.
		isNeedingRefresh = isUnlocked;
		isUnlocked = (id == 0);
		
		xp = startXP;
		
		outfit.Clear(false);
	}
	
	public void Populate (bool isUnlocked, int xp, string data, int celebration)
	{
		// Monkey 0 stays unlocked whatever value is passed in.
		if (id != 0) this.isUnlocked = isUnlocked;
		isNeedingRefresh = this.isUnlocked;
		
		this.xp = xp;
		
		outfit.LoadData(data);
		
		this.celebration = celebration;
	}
	
	void OnOutfitUpdated ()
	{
		SetStoredProfile();
	}
	
	public void Unlock ()
	{
		isUnlocked = true;
		SetStoredProfile();
	}
	
	public void UpdateCelebration (int newCelebrationId)
	{
		this.celebration = newCelebrationId;
		SetStoredProfile();
	}
	
	/// <summary>
	/// Returns the new total after saving; with xp 20, GainXP(15) stores and returns 35.
	/// </summary>
	public int GainXP (int amount)
	{
		xp += amount;
		SetStoredProfile();
		
		return xp;
	}
	
	// used by game
	public string[] GetCharData ()
	{
		// Slot 0 holds the id as text, slot 1 the outfit data, and slot 2 the celebration
		// animation name, or empty when the wardrobe has no item for that id.
		string[] charInfo = new string[3];
		
		charInfo[0] = (id) + string.Empty;
		charInfo[1] = outfit.GetData();
		
		AnimationItem anim = Jungle.GetInstance().wardrobe.GetAnimationItemById(celebration);
		charInfo[2] = (anim == null) ? string.Empty : anim.animName;
		
		return charInfo;
	}
	
	
	/// <summary>
	/// Reverses SetStoredProfile and returns false, leaving fields untouched, when no record exists
	/// for the key.
	/// </summary>
	private bool GetStoredProfile ()
	{
		string data = PlayerPrefs.GetString("data" + dataId + "_" + dataVersion, string.Empty);
		
		if (data.Length > 0)
		{
			Encoding encoding = Encoding.UTF8;
			byte[] cipherBytes = Convert.FromBase64String(data);
			string dataCipher = encoding.GetString(cipherBytes);
			
			// Drops the first and last characters added around the inner Base64 text before
			// decoding it.
			byte[] cipherBytes2 = Convert.FromBase64String(dataCipher.Substring(1, dataCipher.Length - 2));
			string dataCipherDecoded = encoding.GetString(cipherBytes2);
			
			// Removes the trailing "*" pad.
			string dataClear = dataCipherDecoded.Substring(0, dataCipherDecoded.Length - 1);
			
			string[] dataInfo = dataClear.Split('$');
			
			isUnlocked = (dataInfo[0] == "1");
			outfit.LoadData(dataInfo[1]);
			celebration = int.Parse(dataInfo[2]);
			xp = int.Parse(dataInfo[3]);
			
			return true;
		}
		
		return false;
	}
	
	private void SetStoredProfile ()
	{	
		// Fields are joined by '$' in the order unlocked, outfit, celebration, xp; for example
		// "1$abc$2$40".
		string dataClear = ((isUnlocked) ? 1 : 0) + "$" + outfit.GetData() + "$" + celebration + "$" + xp;
		
		Encoding encoding = Encoding.UTF8;
		
		// pad with extra chars and encode twice to obscure the stored data
		
		string dataCipher = dataClear + "*";
		
		byte[] cipherBytes = encoding.GetBytes(dataCipher);
		string dataCipherEncoded = Convert.ToBase64String(cipherBytes);
		
		byte[] cipherBytes2 = encoding.GetBytes("b" + dataCipherEncoded + "a");
		string dataCipher2Encoded = Convert.ToBase64String(cipherBytes2);
		
		PlayerPrefs.SetString("data" + dataId + "_" + dataVersion, dataCipher2Encoded);
		
		if (this.onUpdated != null) onUpdated();
	}
	
	void ClearStoredProfile ()
	{
		PlayerPrefs.DeleteKey("data" + dataId + "_" + dataVersion);
	}
}
