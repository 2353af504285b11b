/*
 * Keeps the high score table and each player's furthest checkpoint in one XML file, on a storage
 * device chosen through EasyStorage. EasyStorageSetUp must run first: it adds the device
 * component, prompts for a device, and moves the game to the start state once a device is chosen.
 * LoadHighScoreData reads the file only the first time and caches the result in HighScoreData.
 * When reading fails, it falls back to a default table. The save methods change that cached object
 * and then write all of it back.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using AlienSuperMegaBlaster.Input;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace AlienSuperMegaBlaster {
    public class SaveDataService : ASMBGameComponent {
        private const string containerName = "ASMBHighScoreContainer";
        private const string highScoreFileName = "ASMBHighScore.xml";
        private const string transientFileName = "ASMBTransient.xml";
        private readonly XmlSerializer serializer = new XmlSerializer(typeof(HighScoreData));
        private InvationComponent invationComponent;
        private ISaveDevice saveDevice;

        public SaveDataService(Game game)
            : base(game) {
            AlwaysEnabled = true;
        }

        public HighScoreData HighScoreData { get; private set; }


        public void EasyStorageSetUp() {
            EasyStorageSettings.SetSupportedLanguages(Language.English);
            var sharedSaveDevice = new SharedSaveDevice();
            Game.Components.Add(sharedSaveDevice);
            sharedSaveDevice.DeviceSelected += (s, e) => TestDevice();
            // Cancelling the prompt or losing the device answers Force, so EasyStorage insists on
            // a device instead of letting play go on without one.
            sharedSaveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            sharedSaveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Force;
            sharedSaveDevice.PromptForDevice();
            saveDevice = sharedSaveDevice;
        }


        private void TestDevice() {
            GameStateService.NextState(GameStates.StartGame);
        }


        public int CheckHighScore(int score, PlayerIndex playerIndex) {
            var data = LoadHighScoreData();
            var insertAt = -1;
            // Returns the first slot whose score is strictly lower, or -1. With scores 500, 300,
            // 300, 0, a score of 300 gets slot 3, so equal scores are not pushed down.
            for (var i = 0; i < data.Count; i++) {
                if (score > data.Score[i]) {
                    insertAt = i;
                    break;
                }
            }

            return insertAt;
        }


        public override void Initialize() {
            invationComponent = Game.Services.Resolve<InvationComponent>();
            base.Initialize();
        }


        public int SaveCheckpointData(PlayerIndex playerIndex, int checkPointReached) {
            var data = LoadHighScoreData();
            var playerName = GetPlayerName(playerIndex);
            SetCheckPoint(data, playerName, checkPointReached);

            try {
                // A failed save is ignored and -1 is returned either way; the change to the cached
                // checkpoint still stands.
                saveDevice.Save(containerName, highScoreFileName, SerializeHighScoreData);
            }
            catch (Exception) { }

            return -1;
        }


        public int SaveHighScoreData(int score, PlayerIndex playerIndex, int level, int checkPointReached) {
            var data = LoadHighScoreData();
            var playerName = GetPlayerName(playerIndex);
            var insertAt = CheckHighScore(score, playerIndex);

            if (insertAt > -1) {
                // Shifts entries down from the bottom to make room and drops the last one. With 10
                // slots and insertAt 2, slots 2–8 move to 3–9 and the old slot 9 is lost.
                for (var i = data.Count - 1; i > insertAt; i--) {
                    data.PlayerName[i] = data.PlayerName[i - 1];
                    data.Score[i] = data.Score[i - 1];
                    data.Level[i] = data.Level[i - 1];
                    data.Date[i] = data.Date[i - 1];
                }

                data.PlayerName[insertAt] = playerName;
                data.Score[insertAt] = score;
                // so we can start from the next level
                data.Level[insertAt] = level + 1;
                data.Date[insertAt] = DateTime.Now;
            }

            // The checkpoint is recorded whether or not the score made the table.
            SetCheckPoint(data, playerName, checkPointReached);

            try {
                saveDevice.Save(containerName, highScoreFileName, SerializeHighScoreData);
            }
            catch (Exception) {
                // When the write fails, -1 is returned, although the cached table already holds
                // the new entry.
                insertAt = -1;
            }

            return insertAt;
        }


        /// <summary>
        /// Entries have the form "name;checkpoint". An existing entry is only ever raised, never
        /// lowered. Otherwise the first empty slot is used. If there is no empty slot, saveAt stays
        /// -1 and the checkpoint is not kept.
        /// </summary>
        private void SetCheckPoint(HighScoreData data, string playerName, int checkPointReached) {
            var saveAt = -1;
            var playerExists = false;
            for (var i = 0; i < data.PlayerCheckPointReached.Length; i++) {
                var checkPoint = data.PlayerCheckPointReached[i];
                // An empty slot is only remembered here; the loop keeps going in case the player
                // has an entry further on.
                if (saveAt < 0 && string.IsNullOrEmpty(checkPoint)) {
                    saveAt = i;
                }
                else if (!string.IsNullOrEmpty(checkPoint) && data.PlayerCheckPointReached[i].StartsWith(playerName + ";")) {
                    var oldCheckPoint = ParseCheckPoint(checkPoint);
                    if (oldCheckPoint < checkPointReached) {
                        data.PlayerCheckPointReached[i] = string.Format("{0};{1}", playerName, checkPointReached);
                    }

                    playerExists = true;
                    break;
                }
            }

            if (!playerExists && saveAt > -1) {
                data.PlayerCheckPointReached[saveAt] = string.Format("{0};{1}", playerName, checkPointReached);
            }
        }


        private string GetPlayerName(PlayerIndex playerIndex) {
            string playerName = null;
            if (SignedInGamer.SignedInGamers.Count > 0) {
                try {
                    // If this throws for any reason, playerName stays null and the fallback below
                    // applies.
                    playerName = SignedInGamer.SignedInGamers[playerIndex].Gamertag;
                }
                catch (Exception) {}
            }

            if (playerName == null) {
                // Uses the enum name, so PlayerIndex.One gives "Player One".
                playerName = "Player " + playerIndex;
            }

            return playerName;
        }


        public int GetCheckPoint(PlayerIndex playerIndex) {
            var checkPoint = 0;
            var playerName = GetPlayerName(playerIndex);
            LoadHighScoreData();
            // Every entry is scanned, so if a name appears twice the last one wins; with no entry
            // the checkpoint stays 0.
            for (var i = 0; i < HighScoreData.PlayerCheckPointReached.Length; i++) {
                var playerCheckPoint = HighScoreData.PlayerCheckPointReached[i];
                if (!string.IsNullOrEmpty(playerCheckPoint) && playerCheckPoint.StartsWith(playerName + ";")) {
                    checkPoint = ParseCheckPoint(playerCheckPoint);
                }
            }

            // assume last level if we have some wrong save data
            if (checkPoint > invationComponent.LastLevel) {
                checkPoint = invationComponent.LastLevel;
            }

            return checkPoint;
        }


        private int ParseCheckPoint(string checkPoint) {
            var cp = 0;
            try {
                var parts = checkPoint.Split(";".ToCharArray());
                // "Player One;4" gives 4; text with no number after the semicolon gives 0.
                cp = int.Parse(parts[1]);
            }
            catch (Exception) {}

            return cp;
        }

        public override void Update(GameTime gameTime) {
            // Y and B pressed anew in the same frame on the high score menu reset the cached table
            // to defaults; nothing is written until the next save.
            if (GameStateService.CurrentState == GameStates.HighScoreMenu && InputHelper.IsNewButtonPress(Buttons.Y) && InputHelper.IsNewButtonPress(Buttons.B)) {
                CreateDefaultHighScores();
            }

            base.Update(gameTime);
        }


        public HighScoreData LoadHighScoreData() {
            try {
                // Storage is read only while nothing is cached, so later calls return the same
                // object, unsaved changes included.
                if (HighScoreData == null) {
                    saveDevice.Load(containerName, highScoreFileName, DeserializeHighScoreData);
                    if (HighScoreData == null) {
                        CreateDefaultHighScores();
                    }
                }
            }
            catch (Exception) {
                // Any failure, including a call made before a device exists, leaves a default
                // table instead of an exception.
                CreateDefaultHighScores();
            }

            return HighScoreData;
        }


        private void SerializeHighScoreData(Stream stream) {
            serializer.Serialize(stream, HighScoreData);
        }


        private void DeserializeHighScoreData(Stream stream) {
            // A file holding another type gives null through the as cast, and the caller turns
            // that null into defaults.
            HighScoreData = serializer.Deserialize(stream) as HighScoreData;
        }


        private void CreateDefaultHighScores() {
            HighScoreData = new HighScoreData();
            // Each slot gets a zero score and level 0, along with a fixed name and date; the
            // number of slots comes from HighScoreData.
            for (var i = 0; i < HighScoreData.Count; i++) {
                HighScoreData.Score[i] = 0;
                HighScoreData.PlayerName[i] = "Nova";
                HighScoreData.Level[i] = 0;
                HighScoreData.Date[i] = new DateTime(2011, 1, 1);
            }
        }
    }
}
