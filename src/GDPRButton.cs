using UnityEngine;

public class GDPRButton : MonoBehaviour
{
	void Start()
	{
		// The button is shown only when the SDK reports that GDPR applies, and hidden otherwise.
		VoodooSauce.RequestGdprApplicability(
    is_applicable =>
    {
        if (is_applicable)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    });
	}
}
