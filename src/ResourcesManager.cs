using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loaded resources: the passive-buff effects (attackActionDatas[passive_buff][level], filled from
/// the AttackAction table) and prefab instancing.
/// </summary>
public class ResourcesManager
{
	public Dictionary<int, Dictionary<int, AttackAction_Data>> attackActionDatas = new Dictionary<int, Dictionary<int, AttackAction_Data>>();

	public GameObject CreatePrefab(string path)
	{
		return (GameObject)Object.Instantiate(Resources.Load(path));
	}
}
