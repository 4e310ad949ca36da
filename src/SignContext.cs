/*
 * Context that opens the daily sign-in view from HomeScene resources.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class SignContext : BaseContext
{
    public SignContext():base(new UIType("View/HomeScene/Signin"))
    {

    }
}
