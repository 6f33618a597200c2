using System.Reflection;
using UnityEngine;

/// <summary>
/// The scenes as the editor saved them: each manager, the objects that the scripts find by name,
/// every public widget and GameObject field of a manager wired to an object of its own, and the
/// car prefabs. Dialogs start hidden; NGUI objects sit under a UIRoot of manual height 768.
/// </summary>
public static class Scenes
{
	public static void Build(string scene)
	{
		switch (scene)
		{
			case "Initializer":
				Add<Initializer>("Initializer");
				Add<AdOrganizer>("AdOrganizer");
				break;
			case "Loader":
				Add<Loader>("Loader");
				break;
			case "Menu":
				Wire(Add<MenuManager>("MenuManager"));
				Wire(Add<ShopManager>("ShopManager"));
				Wire(Add<TPGPGManager>("MyGPGManager"));
				break;
			case "Game":
			case "Game2":
				Round(scene == "Game2");
				break;
		}
	}

	static void Round(bool hasTanks)
	{
		Wire(Add<GameManager>("GameManager"));
		Add<InGameInputManager>("InputManager");
		for (int i = 1; i <= 3; i++)
		{
			Widget("WowText" + i).AddComponent<UILabel>();
			Widget("WowPanel_Coins" + i).AddComponent<UIPanel>().alpha = 0;
			Widget("WowText_Coins" + i).AddComponent<UILabel>();
		}
		Widget("WowText_Time").AddComponent<UILabel>();
		RandomCarSpawnerC spawner = Add<RandomCarSpawnerC>("RandomCarSpawner");
		spawner.lanes = new float[] { -6, -2, 2, 6 };
		spawner.traffics = new Transform[] { Car("Sedan", 4, 4), Car("Hatchback", 3, 3), Car("Van", 5, 5), Car("Pickup", 5, 4), Car("Truck", 9, 9) };
		spawner.ambulance = Car("Ambulance", 6, 6);
		spawner.tanks = hasTanks ? new Transform[] { Car("Tank", 7, 7), Car("Tank", 7, 7) } : new Transform[0];
	}

	static T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>A prefab: an asset that Instantiate clones, not an object of the scene.</summary>
	static Transform Car(string name, float frontLength, float backLength)
	{
		TrafficMoverC car = new GameObject(name).AddComponent<TrafficMoverC>();
		PlayerLoop.objects.Remove(car.gameObject);
		car.frontLength = frontLength;
		car.backLength = backLength;
		car.enabled = false;
		return car.transform;
	}

	static GameObject Widget(string name)
	{
		GameObject go = new GameObject(name);
		go.transform.scale = 2f / 768;
		return go;
	}

	static void Wire(MonoBehaviour manager)
	{
		foreach (FieldInfo field in manager.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			if (field.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(field.FieldType))
				continue;
			GameObject go = Widget(field.Name);
			if (field.Name.Contains("Dialog") || field.Name == "pauseMenu" || field.Name == "gameOverMenu" || field.Name == "comboPanel")
				go.SetActive(false);
			object value = go;
			if (field.FieldType == typeof(Transform))
				value = go.transform;
			else if (field.FieldType != typeof(GameObject))
				value = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(go, null);
			if (field.Name.StartsWith("freeCoinsDialog"))
				((UIPanel)value).alpha = 0;
			if (field.Name == "questCompletedPanel")
				((UIWidget)value).alpha = 0;
			field.SetValue(manager, value);
		}
	}
}
