/*
 * Keeps at most one tracked profile popup open, together with a fade background. ShowPopUp hides
 * any open popup, then shows the one GetWindow finds among the children or gets from
 * PrefabsFromFolder; CloseCurrentPopup and LateUpdate clear the tracked popup and hide the fade.
 */
using UnityEngine;

/// <summary>
/// Responsible for the instances of popups related to profiles.
/// The popups must be childs of this object.
/// </summary>
[RequireComponent(typeof(PrefabsFromFolder))]
public class PlayerProfilePopupManager : MonoBehaviour
{
    public GameObject FadeBG;

    GameObject currentPopUp;
    PrefabsFromFolder prefabsFromFolder;

    void Awake()
    {
        prefabsFromFolder = GetComponent<PrefabsFromFolder>();
    }

    public T ShowPopUp<T>() where T : Component
    {
        if (currentPopUp != null)
        {
            NGUITools.SetActive(currentPopUp, false);
            currentPopUp = null;
        }
        var window = GetWindow<T>();
        // When no window is found, the previous popup stays hidden and no popup is tracked.
        if (window == null) {
            return null;
        }
        currentPopUp = window.gameObject;

        NGUITools.SetActive(currentPopUp, true);
        NGUITools.SetActive(FadeBG, true);

        return window;
    }

    public T GetWindow<T>() where T : Component
    {
        // Includes inactive children, so a popup hidden earlier is reused rather than loaded
        // again.
        var windows = gameObject.GetComponentsInChildren<T>(true);
        if (windows.Length > 0)
        {
            return windows[0];
        }
        var prefab = prefabsFromFolder.LoadStrictlyTypeNamedPrefab<T>();
        if (prefab == null)
        {
            Debug.LogError("PlayerProfilePopupManager - Unable to load a prefab of type " + typeof(T).ToString());
        }
        return prefab;
    }

    public void CloseCurrentPopup()
    {
        if (currentPopUp != null)
        {
            NGUITools.SetActive(currentPopUp, false);
            currentPopUp = null;
            if (FadeBG.activeSelf) NGUITools.SetActive(FadeBG, false);
        }
    }

    void LateUpdate()
    {
        // Catches a popup disabled by other code, so the fade doesn't stay up without it.
        if (currentPopUp != null && !currentPopUp.activeSelf)
        {
            currentPopUp = null;
            if (FadeBG.activeSelf) NGUITools.SetActive(FadeBG, false);
        }
    }
}
