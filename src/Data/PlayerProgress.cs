namespace Data
{
    public class PlayerProgress
    {
        public static PlayerProgress Instance;

        private readonly PlayerData _playerData;

        public PlayerProgress(StorageController storageController)
        {
            // Instance is the most recently constructed progress, as for PopupManager.
            _playerData = storageController.LoadPlayerData();
            Instance = this;
        }

        public PlayerData GetPlayerData()
        {
            return _playerData;
        }
    }
}
