using UnityEngine;

public class LoyaltyRegistrationView : MonoBehaviour
{
}
