/*
 * Context in ZendaRa that opens the settings view from HomeScene resources.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    public class SettingContext : BaseContext
    {
        public SettingContext() : base(new UIType("View/HomeScene/Setting"))
        {

        }
    }
}
