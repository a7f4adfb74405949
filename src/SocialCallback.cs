/*
 * Shows either the achievements object or the connect object, depending on whether the user is
 * signed in. The choice is refreshed on enable and whenever the social manager reports a login.
 * ForceLogin and ShowAchievements pass their calls on to the manager.
 */
using UnityEngine;

public class SocialCallback : MonoBehaviour
{
    public GameObject ConnectGoogleServices;
    public GameObject Achievements;

    void Awake()
    {
        GameCore.Instance.SocialManager.OnLogin.AddListener(OnEnable);
    }

    void OnDestroy()
    {
        // The manager outlives this scene, so its login no longer reaches destroyed panels.
        GameCore.Instance.SocialManager.OnLogin.RemoveListener(OnEnable);
    }

    public void UpdateSocial()
    {
        Achievements.SetActive(GameCore.Instance.SocialManager.Authenticated);
        // Reads activeInHierarchy, so an inactive parent also turns the connect object on.
        ConnectGoogleServices.SetActive(!Achievements.activeInHierarchy);
    }

	private void OnEnable()
	{
		UpdateSocial();
	}

	public void ForceLogin()
	{
		GameCore.Instance.SocialManager.TryLogin(true);
	}

	public void ShowAchievements()
	{
		GameCore.Instance.SocialManager.TryShowAchievements();
	}
}
