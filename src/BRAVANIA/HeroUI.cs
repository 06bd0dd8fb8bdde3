using UnityEngine;
using core.unit;

namespace BRAVANIA
{
    /// <summary>
    /// One hero of the player's team in the battle UI: its unit, its attributes, and the head
    /// icon that greys out when the hero is dead and turns half transparent while it cannot be
    /// switched in.
    /// </summary>
    public class HeroUI
    {
        public GameCore.CUnit Unit;
        public GameObject Head;

        public HeroUI(GameCore.CUnit unit, GameObject head)
        {
            Unit = unit;
            Head = head;
        }

        public IAttributes Attr
        {
            get { return null != Unit ? Unit.GetComponent(EUnitComponentType.Attribute) as IAttributes : null; }
        }

        public void GreyHead(bool isGrey)
        {
            if (null != Head)
            {
                Client.UIProxy.SetTextureGrey(Head, isGrey);
            }
        }

        public void TransparentHead(bool isTransparent)
        {
            if (null != Head)
            {
                Client.UIProxy.SetWidgetAlpha(Head, isTransparent ? 0.5f : 1f);
            }
        }
    }
}
