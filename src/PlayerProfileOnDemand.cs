using UnityEngine;

public class PlayerProfileOnDemand : MonoSingletonSelfGenerating<PlayerProfileOnDemand>
{
    void Awake()
    {
        // The manager and the instanced profile UI persist across scene loads, so the popup roots
        // stay alive between the lobby and game scenes.
        DontDestroyOnLoad(gameObject);
        Object root = Resources.Load("prefabs/UIRoot_2D_PlayerProfile");
        var instance = Instantiate(root) as GameObject;
        instance.name = "Player Profile (instanced)";
        instance.transform.parent = transform;

        // Necessary for the popups among Player Profile Root and Root HUD.
        DontDestroyOnLoad(instance);
    }
}
