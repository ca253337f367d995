using MagCenterTool;
using SpitfireApi;
using SpitfireApi.Singleton;
using UnityEngine;
using Debug = System.Diagnostics.Debug;

/// <summary>
/// Shows terms-of-service consent and data management through MagCenter.
/// </summary>
public class GDPR : MonoBehaviour {

	private Language language;
	// Use this for initialization
	void Start ()
	{
		// Subscribes before Init so a consent request raised during initialisation is not missed.
		MagCenter.TermsOfService.OnNeedsAccepting += ShowTermsOfService;
		MagCenter.Init(Spitfire.Instance.QueueExecutor);
		language = MagCenter.Utils.GetLanguage("en_US");
		// A new player must accept the terms before an account is registered.
		if (!Spitfire.Instance.HasPlayer)
		{
			// Lets show to the player the Terms of Service for registering a new account.
			MagCenter.TermsOfService.OpenForNewPlayer(language, accepted =>
			{
				// We'll automatically register the player for you :)
				Spitfire.Instance.User.AutoRegister(accepted);
			});
		}

	}
	
    public void ShowTermsOfService()
    {

    	var language = MagCenter.Utils.GetLanguage("en_US");

        MagCenter.TermsOfService.Open(Spitfire.Instance.User.Player.userId, language);
    }

    public void OpenDataManagement()
    {        
	    MagCenter.DataManagement.Open(Spitfire.Instance.User.Player.userId, language);
    }

}
