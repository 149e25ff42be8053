/*
 * Builds one of four test scenes by name. It creates named objects at set positions and adds the
 * components that the scene's scripts search for. Engine.NewGame runs before the name is checked,
 * so an unknown name still resets the game and then returns false, which Main shows as the list of
 * scenes.
 */
using UnityEngine;

// The scenes, as their scene files would set up what the scripts look up.
public static class Scenes
{
	public static bool Build(string level)
	{
		Engine.NewGame(level);
		switch (level)
		{
			case "Loading":
				BribeviaLoading loading = Thing("spinner").AddComponent<BribeviaLoading>();
				// For GUITexture objects, x and y are viewport fractions, and Texture gives each
				// one a pixel inset of the stated size.
				loading.timuzlogo = Texture("timuzlogo", 0.4f, 0.6f, 256, 128).gameObject;
				loading.plystore = Texture("plystore", 0.4f, 0.2f, 256, 128).gameObject;
				loading.loadingTxt = Thing("loadingTxt", 0, -2, 0).AddComponent<TextMesh>();
				return true;
			case "Store":
				Thing("Store").AddComponent<Store>();
				// The four buttons that the Store script looks up. Their inset sizes are the
				// starting sizes that GUIUtils.FindAndFit rescales.
				Texture("Exit_BT", -0.5f, 0.73f, 100, 100);
				Texture("Buy1", 0.17f, -0.5f, 160, 100);
				Texture("Buy2", 0.43f, -0.5f, 160, 100);
				Texture("Buy3", 0.72f, -0.5f, 160, 100);
				return true;
			case "Target":
				Thing("Target").AddComponent<SetTarget>();
				Texture("closeButton", 0.8f, 0.8f, 64, 64);
				Thing("GunView").AddComponent<Camera>();
				return true;
			case "Hunt":
				// The Dino at z 40 carries the components that activerun switches, along with
				// Hit_Body for the hit command. The dead body further down sits at the same place.
				GameObject dino = Thing("Dino", 0, 0, 40);
				dino.tag = "Enemy";
				dino.AddComponent<activerun>();
				dino.AddComponent<FreeAI>();
				dino.AddComponent<DistanceActive>();
				dino.AddComponent<AICount>();
				dino.AddComponent<escape>();
				dino.AddComponent<bstatus>();
				dino.AddComponent<Hit_Body>();
				// Status records this capsule's position as its shared start position.
				Thing("Capsule", 0, 1, 0).AddComponent<Status>();
				Thing("KillCam", 0, 3, -5).AddComponent<Camera>().gameObject.AddComponent<camaction>();
				Thing("DeathCam", 0, 1, 0).AddComponent<Camera>().gameObject.AddComponent<camermovement>();
				Thing("DieCam", 6, 4, 30);
				Thing("NewDino_dead(Clone)", 0, 0, 40).tag = "deadbody";
				Thing("GunView").AddComponent<Camera>();
				Thing("HeadShotTxt").AddComponent<GUIText>().text = "Head shot!";
				return true;
		}
		// Any other name builds nothing beyond the reset.
		return false;
	}

	static GameObject Thing(string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject thing = new GameObject(name);
		thing.transform.position = new Vector3(x, y, z);
		return thing;
	}

	static GUITexture Texture(string name, float x, float y, float width, float height)
	{
		GUITexture texture = Thing(name, x, y, 0).AddComponent<GUITexture>();
		// The inset starts at offset 0,0, so the object's position alone places it.
		texture.pixelInset = new Rect(0, 0, width, height);
		return texture;
	}
}
