/*
 * A plain holder of seven public fields, with no parsing or validation of its own.
 */
using UnityEngine;
using Model.ConstDefine;

public class Pvp_target_Data {
	public int ID;
	public string RoleName;
	public int WinPoint;
	public string HeadImg;
	public int RankType;
	public int WinDetailInfo;
	public int union_level;
}
