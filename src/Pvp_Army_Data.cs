/*
 * A plain container holding a clan level and four lists. Each list starts empty rather than null,
 * so callers can add to it or iterate it at once.
 */
using UnityEngine;
using Model.ConstDefine;
using System.Collections.Generic;
using Model.DataModel;

using GameServer.Script.Model.DataModel;
public class Pvp_Army_Data 
{
	public int clan_level;
	public List<ArmyHeroData> armherodata = new List<ArmyHeroData>();
	public List<GodEquipment> godEquipment = new List<GodEquipment>();
	public List<GodData> godData = new List<GodData>();
    public List<HeroData> herodata = new List<HeroData>();
}
