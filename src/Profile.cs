using System;
using UnityEngine;
using ZendaRa;

// The save slot: every field that is set is saved in PlayerPrefs and read back over the table row.
public class Profile : ZendaRaObject
{
	public string	Id;
	int	coins;
	string[]	alreadyOwnedMonster;	//monster ids
	string[]	battleMonster;	//NPC ids of the team
	string	gameLevel;	//highest main stage unlocked
	string	endlessScore;	//best endless score
	int	battlePlacesCount;	//unlocked deploy slots
	int	ads;	//ads watched
	
	/// <summary>
	/// Eight tab-separated cells in the order of the fields above; lists are '|' joined.
	/// </summary>
	public	Profile(string	line)
	{
		// The line needs at least eight cells. The int cells are parsed even when a saved value
		// exists, so a bad number there throws regardless.
		string[] values = line.Split('\t');
		Id = values[0];
		coins = PlayerPrefs.GetInt(Key("Coins"), int.Parse(values[1]));
		alreadyOwnedMonster = TableUtil.LoadStringArray(PlayerPrefs.GetString(Key("AlreadyOwnedMonster"), values[2]));
		battleMonster = TableUtil.LoadStringArray(PlayerPrefs.GetString(Key("BattleMonster"), values[3]));
		gameLevel = PlayerPrefs.GetString(Key("GameLevel"), values[4]);
		endlessScore = PlayerPrefs.GetString(Key("EndlessScore"), values[5]);
		battlePlacesCount = PlayerPrefs.GetInt(Key("BattlePlacesCount"), int.Parse(values[6]));
		ads = PlayerPrefs.GetInt(Key("Ads"), int.Parse(values[7]));
	}

	string	Key(string field)
	{
		// Per-profile keys: Id "1" and field "Coins" give "Profile_1_Coins".
		return "Profile_" + Id + "_" + field;
	}

	public int	Coins
	{
		get { return coins; }
		set
		{
			coins = value;
			PlayerPrefs.SetInt(Key("Coins"), value);
			// Only a change of coins posts GoldRefresh.
			Singleton<XJEventManager>.Instance.PostNotification("GoldRefresh", this, EventArgs.Empty);
		}
	}

	public string[]	AlreadyOwnedMonster
	{
		get { return alreadyOwnedMonster; }
		// Saved '|' joined, the form the constructor reads back.
		set { alreadyOwnedMonster = value; PlayerPrefs.SetString(Key("AlreadyOwnedMonster"), string.Join("|", value)); }
	}

	public string[]	BattleMonster
	{
		get { return battleMonster; }
		set { battleMonster = value; PlayerPrefs.SetString(Key("BattleMonster"), string.Join("|", value)); }
	}

	public string	GameLevel
	{
		get { return gameLevel; }
		set { gameLevel = value; PlayerPrefs.SetString(Key("GameLevel"), value); }
	}

	public string	EndlessScore
	{
		get { return endlessScore; }
		set { endlessScore = value; PlayerPrefs.SetString(Key("EndlessScore"), value); }
	}

	public int	BattlePlacesCount
	{
		get { return battlePlacesCount; }
		set { battlePlacesCount = value; PlayerPrefs.SetInt(Key("BattlePlacesCount"), value); }
	}

	public int	Ads
	{
		get { return ads; }
		set { ads = value; PlayerPrefs.SetInt(Key("Ads"), value); }
	}
}
