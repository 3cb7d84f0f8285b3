/*
 * Builds the settings, localization and troop lookup objects and binds each under its interface in
 * the given container. One local-settings store is shared by the settings, cheats and debug
 * settings, and one data loader by the localization handler and the faction lookup.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Faction;
using SongsOfConquest.Common.Localization;
using Zenject;

namespace SongsOfConquest.Client
{
    /// <summary>
    /// Binds the game's services, as the scene context does before a scene's objects are injected.
    /// </summary>
    public static class ClientInstaller
    {
        public static void Install(DiContainer container)
        {
            var localSettings = new UnityPlayerPrefs();
            var settings = new ClientSettings(localSettings, new ClientCheats(localSettings), new ClientDebugSettings(localSettings));
            var dataLoader = new ResourceDataLoader();

            container.BindInstance<IClientSettings>(settings);
            container.BindInstance<ILocalizationHandler>(new LocalizationHandler(dataLoader));
            // The null config and localization are not touched by FactionLookup's constructor,
            // which only loads the faction manifest through the data loader.
            container.BindInstance<ITroopLookup>(new TroopLookup(new FactionLookup(dataLoader, settings, null, null)));
        }
    }
}
