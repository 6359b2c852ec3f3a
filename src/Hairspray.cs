/*
 * A pickup that, after the base collection, adds one jetpack to the inventory. At Start it only
 * logs an error when there is no parent spawner.
 */
using UnityEngine;

public class Hairspray : Collectable
{
	void Start()
	{
		if (transform.parent != null)
		{
			Spawner spawner = transform.parent.GetComponent<Spawner>();
			if (spawner != null)
			{
			}
			else
			{
				Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
			}
		}
		else
		{
			Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
		}
	}

	public override void Collect()
	{
		base.Collect();

		Manager<InventoryManager>.Instance.GetItem(EItem.JETPACK).Quantity++;
	}
}
