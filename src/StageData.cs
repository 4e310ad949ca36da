using ZendaRa;

// A main-mission (1001..) or endless (2000..) stage.
public class StageData : ZendaRaObject
{
	public string	Id;
	public string	Map;	//BGList indexes, comma separated, one per wave
	public int	WaveCount;
	public string[]	FirstWave;	//NPC ids
	public string[]	SecondWave;	//"-1" = no wave
	public string[]	ThirdWave;	//"-1" = no wave
	public int	CoinReward;
	public string	NextLevel;	//"-1" = last stage
	
	/// <summary>
	/// Eight tab-separated cells in the order of the fields above; a wave is a '|' list.
	/// </summary>
	public	StageData(string	line)
	{
		string[] values = line.Split('\t');
		Id = values[0];
		Map = values[1];
		WaveCount = int.Parse(values[2]);
		FirstWave = TableUtil.LoadStringArray(values[3]);
		SecondWave = TableUtil.LoadStringArray(values[4]);
		ThirdWave = TableUtil.LoadStringArray(values[5]);
		CoinReward = int.Parse(values[6]);
		NextLevel = values[7];
	}
}
