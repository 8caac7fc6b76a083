/*
 * A plain data holder with two integer fields and no parsing logic.
 */
using UnityEngine;
using Model.ConstDefine;

public class Pvp_Info_data
{
	public int rankNo;
	public int rankTypeEnum;



}
