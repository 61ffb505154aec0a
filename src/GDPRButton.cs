/*
 * Shows this button only when the VoodooSauce callback reports that GDPR applies to the player,
 * and hides it otherwise.
 */
using UnityEngine;

public class GDPRButton : MonoBehaviour
{
	void Start()
	{
		VoodooSauce.RequestGdprApplicability(
    isApplicable =>
    {
        if (isApplicable)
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
