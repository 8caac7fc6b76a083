/*
 * A plain holder of five public fields; nothing here fills or checks them.
 */
using UnityEngine;
using Model.ConstDefine;

public class Pvp_rank_data 
{
	public int rank;
	public string name;
	public string head_icon;
	public int WinPoint;
	public int RankType;
}
