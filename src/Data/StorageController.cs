/*
 * Loads and saves the player data as JSON in PlayerPrefs under "PlayerData". Save writes the
 * object returned by the last load, so LoadPlayerData must run before SavePlayerData.
 */
using UnityEngine;

namespace Data
{
    /// <summary>
    /// Keeps the player data in PlayerPrefs, as JSON under one key.
    /// </summary>
    public class StorageController
    {
        private const string PlayerDataKey = "PlayerData";

        private PlayerData _playerData;

        public PlayerData LoadPlayerData()
        {
            _playerData = new PlayerData();
            if (PlayerPrefs.HasKey(PlayerDataKey))
            {
                // Only fields present in the stored JSON are overwritten. Others keep PlayerData's
                // defaults.
                JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(PlayerDataKey), _playerData);
            }
            return _playerData;
        }

        public void SavePlayerData()
        {
            PlayerPrefs.SetString(PlayerDataKey, JsonUtility.ToJson(_playerData));
            PlayerPrefs.Save();
        }
    }
}
