/*
 * Empty MonoBehaviour and a FeatureType enum naming mountains, hills and plateaus.
 */
using System;
using UnityEngine;

[Serializable]
public class TerrainToolkitEnums : MonoBehaviour
{
	public TerrainToolkitEnums()
	{
	}

	public virtual void Main()
	{
	}
}

[Serializable]
public enum FeatureType
{
	Mountains,
	Hills,
	Plateaus
}
