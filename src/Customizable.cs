/*
 * Serializable settings of one purchasable change: a model or material swap, with its price and
 * bought flag, and no logic.
 */
using UnityEngine;

[System.Serializable]
public class Customizable
{
	public bool changeModel;
	public bool changeByInstantiating;
	public GameObject model;
	public bool changeMaterial;
	public Material material;
	public int price;
	public bool bought;
}
