/*
 * Fills a troop portrait from a troop reference: the lookup gives the unit definition, whose
 * sprite goes to the image, and the reference's size goes to the stack text.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate.Unit;
using UnityEngine;
using UnityEngine.UI;

namespace SongsOfConquest.Client.Adventure.UI
{
    /// <summary>
    /// Shows a troop's portrait and stack size.
    /// </summary>
    public class TroopPortraitBehavior : UITransform
    {
        [SerializeField]
        private Image _portrait;
        [SerializeField]
        private UITextMesh _stackSize;

        public LoadHandle<IUnitDefinition> LoadTroop(ITroopLookup lookup, TroopReference reference)
        {
            var definition = lookup.GetDefinition(reference);
            _portrait.sprite = definition.Portrait;
            // SetNativeSize resizes the image to the new sprite's pixel size, so a portrait is not
            // stretched into the rect of the previous one.
            _portrait.SetNativeSize();
            _stackSize.Text = reference.Size.ToString();
            return new LoadHandle<IUnitDefinition>(definition);
        }
    }
}
