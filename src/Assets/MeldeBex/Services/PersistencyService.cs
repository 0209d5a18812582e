/*
 * Keeps an on-disk queue of app actions and sends it to the server, storing every file as
 * AES-encrypted JSON. Objects are serialized to JSON, encrypted with the static key and IV, and
 * written through FileUtils. Loading reverses those steps and throws when the file is absent.
 * Saving an action appends it to "data" and, once the queue reaches MAXSTACKSIZE, hands the whole
 * list to a NonStrictTask. The static nonStrictActionsSending flag sends actions that arrive
 * during a send into "data_backup", and the next load merges that file back into "data".
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using Assets.AppEntities;
using com.jalvaria.core.dto.app.action;
using com.jalvaria.core.dto.app.request;
using com.jalvaria.core.dto.app.response;
using com.jalvaria.core.exception.rest.annotation;
using Assets.MeldeBex.Application;
using Assets.MeldeBex.Task;
using Assets.MeldeBex.Utils;
using Newtonsoft.Json;

namespace Assets.MeldeBex.Services
{
    public class PersistencyService
    {

        /// <summary>
        /// Queue length that triggers a send. At 1, every single-action save sends at once, while a
        /// batch save with an empty list and an empty queue gives a count of 0 and sends nothing.
        /// </summary>
        private const int MAXSTACKSIZE = 1;
        private static Logger logger = new Logger(typeof (PersistencyService));

        /// <summary>
        /// AesManaged accepts only keys of 16, 24 or 32 bytes, so the UTF-8 byte length of this
        /// literal must stay at one of those. Files can only be decrypted with the same bytes they
        /// were encrypted with, so changing them makes earlier files fail to load.
        /// </summary>
        public static byte[] key = Encoding.UTF8.GetBytes("REPLACE_WITH_32_CHAR_AES_KEY_XXX");
        /// <summary>
        /// Must be 16 bytes, the AES block size; the same IV is used for every encryption and every
        /// decryption.
        /// </summary>
        public static byte[] Iv = Encoding.UTF8.GetBytes("REPLACE_16CH_IV_");
        /// <summary>
        /// True from just before a queue send starts until its success or error callback runs.
        /// While it is set, new actions go to "data_backup", so the list being sent and the "data"
        /// file stay unchanged.
        /// </summary>
        public static bool nonStrictActionsSending = false;

        public static void SaveStringToHardDisk(string text, string fileName)
        {
            logger.Info("saving String to hard " + fileName);
            // Encrypting an empty string throws ArgumentNullException, so text must hold at least
            // one character.
            var encrypted = EncryptStringToBytes_Aes(text);
            FileUtils.SaveBytesToFile(encrypted, fileName, string.Empty);
        }

        public static void SaveObjectToHardDisk(object entity, string fileName)
        {

            var jsonString = JsonUtils.SerializeObject(entity);
            SaveStringToHardDisk(jsonString, fileName);
        }

        public static string LoadStringFromHardDisk(string fileName)
        {
            logger.Info("loading String from hard " + fileName);
            // Null from FileUtils is taken as "no file" and yields null. A non-null, zero-length
            // array instead reaches the decryptor and throws ArgumentNullException.
            var encryptedBytes = FileUtils.LoadBytesFromFile(fileName);

            if (encryptedBytes != null)
            {
                return DecryptStringFromBytes_Aes(encryptedBytes);
            }
            return null;

        }

        public static ResultClass LoadObjectFromHardDisk<ResultClass>(string fileName)
        {
            var jsonString = LoadStringFromHardDisk(fileName);
            logger.Info("string from harddisk was " + (jsonString != null ? "loaded" : "null"));

            // A missing file is reported by throwing rather than by returning default, so callers
            // such as LoadAllAbstractAppActionsFromHardDisk must catch. JSON and decryption errors
            // also propagate from here.
            if (jsonString != null)
            {
               return JsonConvert.DeserializeObject<ResultClass>(jsonString,
                   JsonUtils.GetJsonSerializerSettings());
            }
            throw new FileNotFoundException("string from harddisk was null");
        }

        private static byte[] EncryptStringToBytes_Aes(string plainText)
        {
            if (plainText == null || plainText.Length <= 0)
            {
                throw new ArgumentNullException("plainText");
            }
            byte[] encrypted;

            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = key;
                aesAlg.IV = Iv;

                ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msEncrypt = new MemoryStream())
                {
                    using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(plainText);
                        }
                        // Runs after the writer's using block has closed the CryptoStream, which
                        // is when the final padded block is written; reading msEncrypt any earlier
                        // would miss that block. ToArray still works on a closed MemoryStream.
                        encrypted = msEncrypt.ToArray();
                    }
                }
            }
            return encrypted;

        }

        private static string DecryptStringFromBytes_Aes(byte[] cipherText)
        {
            if (cipherText == null || cipherText.Length <= 0)
            {
                throw new ArgumentNullException("cipherText");
            }
            string plaintext = null;

            using (AesManaged aesAlg = new AesManaged())
            {
                aesAlg.Key = key;
                aesAlg.IV = Iv;

                ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                using (MemoryStream msDecrypt = new MemoryStream(cipherText))
                {
                    using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader srDecrypt = new StreamReader(csDecrypt))
                        {
                            // With a different key or IV, or with altered bytes, the padding check
                            // fails and ReadToEnd throws CryptographicException.
                            plaintext = srDecrypt.ReadToEnd();
                        }
                    }
                }

            }

            return plaintext;
        }

        /// <summary>
        /// After this runs, LoadAllAbstractAppActionsFromHardDisk finds no "data" file and starts
        /// from an empty list.
        /// </summary>
        public static void ClearAllLocalData()
        {
            FileUtils.DeleteFile("data", null);
            FileUtils.DeleteFile(ApplicationHandler.JALVARIA_APPLICATION_SAVELOCATION, null);
        }


        /// <summary>
        /// Builds the current queue: "data" if it can be read, otherwise an empty list, followed by
        /// any actions in "data_backup". A failure to load either file is logged at debug level and
        /// treated as no entries. Example: "data" holding [a, b] and a backup holding [c] give [a,
        /// b, c], which is written back to "data" before the backup is deleted.
        /// </summary>
        public static HardDiskAbstractAppActions LoadAllAbstractAppActionsFromHardDisk()
        {
            var hardDiskAbstractAppActions = new HardDiskAbstractAppActions();
            try
            {
                hardDiskAbstractAppActions =
                    LoadObjectFromHardDisk<HardDiskAbstractAppActions>("data");

            }
            catch (Exception e)
            {
                logger.Debug(e.Message);

            }
            // A freshly constructed object, or JSON without the list, leaves abstractAppActions
            // null. Callers add to it directly, so it is filled in here.
            if (hardDiskAbstractAppActions.abstractAppActions == null)
            {
                hardDiskAbstractAppActions.abstractAppActions = new List<AbstractAppAction>();
            }
            try
            {
                var backup = LoadObjectFromHardDisk<HardDiskAbstractAppActions>("data_backup");
                if (backup.abstractAppActions != null && backup.abstractAppActions.Count != 0)
                {
                    logger.Debug("found backup data, adding it");
                    foreach (AbstractAppAction abstractAppAction in backup.abstractAppActions)
                    {
                        hardDiskAbstractAppActions.abstractAppActions.Add(abstractAppAction);
                    }

                    // The merged queue is saved before the backup goes, so a failed send keeps it.
                    SaveObjectToHardDisk(hardDiskAbstractAppActions, "data");
                    // If the save above throws, the catch skips this delete and the backup
                    // survives for the next load.
                    FileUtils.DeleteFile("data_backup", null);
                }
            }
            catch (Exception e)
            {
                logger.Debug(e.Message);

            }
            return hardDiskAbstractAppActions;
        }

        public static void DeleteAbstractAppActionFromHardDisk()
        {
            FileUtils.DeleteFile("data", null);
        }


        /// <summary>
        /// Appends one action to the queue and may send it. While a send is in flight, the action
        /// goes only to "data_backup". Otherwise the merged queue plus the action is written to
        /// "data" and, since MAXSTACKSIZE is 1, the whole list is sent at once.
        /// </summary>
        public static void SaveAbstractAppActionToHardDisk(AbstractAppAction abstractAppAction)
        {
            if (nonStrictActionsSending)
            {
                HardDiskAbstractAppActions hardDiskAbstractAppActions = null;
                try
                {
                    hardDiskAbstractAppActions =
                        LoadObjectFromHardDisk<HardDiskAbstractAppActions>("data_backup");

                }
                catch (Exception e)
                {
                    logger.Debug(e.Message);

                }
                // A missing or unreadable backup file does not block adding the action; an
                // unreadable one is overwritten by the save below.
                if (hardDiskAbstractAppActions == null)
                {
                    hardDiskAbstractAppActions = new HardDiskAbstractAppActions();
                    hardDiskAbstractAppActions.abstractAppActions = new List<AbstractAppAction>();
                }
                hardDiskAbstractAppActions.abstractAppActions.Add(abstractAppAction);
                PersistencyService.SaveObjectToHardDisk(hardDiskAbstractAppActions, "data_backup");
                logger.Debug("request was performing, saved to backup");
            }
            else
            {
                // This load also folds in and deletes "data_backup", so actions saved during the
                // previous send are included in this one.
                var hardDiskAbstractAppActions = LoadAllAbstractAppActionsFromHardDisk();
                hardDiskAbstractAppActions.abstractAppActions.Add(abstractAppAction);
                // Written before sending, so the queue survives if the send fails; only the
                // success callback deletes "data".
                PersistencyService.SaveObjectToHardDisk(hardDiskAbstractAppActions, "data");

                if (hardDiskAbstractAppActions.abstractAppActions.Count >= MAXSTACKSIZE)
                {
                    logger.Debug("stack was full, commit it!");
                    NonStrictRequest nonStrictRequest = new NonStrictRequest();
                    NonStrictTask nonStrictTask = new NonStrictTask(nonStrictRequest);
                    Action<PlaySpResponse> performAfterSuccess = response =>
                    {
                        // The sent actions were all in "data", and anything that arrived meanwhile
                        // sits in "data_backup", so deleting "data" here removes only what was
                        // sent.
                        DeleteAbstractAppActionFromHardDisk();
                        nonStrictActionsSending = false;
                    };
                    Action<RestExceptionResponseBody> performAfterError = error =>
                    {
                        // "data" is kept, so the same actions go out again with the next save.
                        nonStrictActionsSending = false;
                    };
                    // Set before ExecuteTask so that, if a callback runs before ExecuteTask
                    // returns, its reset to false is not overwritten.
                    nonStrictActionsSending = true;
                    nonStrictTask.AddActionsToRequest(hardDiskAbstractAppActions.abstractAppActions);
                    nonStrictTask.ExecuteTask(performAfterSuccess, performAfterError);
                }
            }
        }

        /// <summary>
        /// Batch form of SaveAbstractAppActionToHardDisk with the same routing; the actions are
        /// appended in list order.
        /// </summary>
        public static void SaveAbstractAppActionsToHardDisk(List<AbstractAppAction> abstractAppActions)
        {
            if (nonStrictActionsSending)
            {
                HardDiskAbstractAppActions hardDiskAbstractAppActions = null;
                try
                {
                    hardDiskAbstractAppActions =
                        LoadObjectFromHardDisk<HardDiskAbstractAppActions>("data_backup");

                }
                catch (Exception e)
                {
                    logger.Debug(e.Message);

                }
                if (hardDiskAbstractAppActions == null)
                {
                    hardDiskAbstractAppActions = new HardDiskAbstractAppActions();
                    hardDiskAbstractAppActions.abstractAppActions = new List<AbstractAppAction>();
                }
                foreach (AbstractAppAction abstractAppAction in abstractAppActions)
                {

                    hardDiskAbstractAppActions.abstractAppActions.Add(abstractAppAction);
                }
                PersistencyService.SaveObjectToHardDisk(hardDiskAbstractAppActions, "data_backup");
                logger.Debug("request was performing, saved to backup");
            }
            else
            {
                // As in the single-action form, this load also merges and deletes "data_backup".
                var hardDiskAbstractAppActions = LoadAllAbstractAppActionsFromHardDisk();
                foreach (AbstractAppAction abstractAppAction in abstractAppActions)
                {

                    hardDiskAbstractAppActions.abstractAppActions.Add(abstractAppAction);
                }
                PersistencyService.SaveObjectToHardDisk(hardDiskAbstractAppActions, "data");

                if (hardDiskAbstractAppActions.abstractAppActions.Count >= MAXSTACKSIZE)
                {
                    logger.Debug("stack was full, commit it!");

                    NonStrictRequest nonStrictRequest = new NonStrictRequest();
                    NonStrictTask nonStrictTask = new NonStrictTask(nonStrictRequest);
                    Action<PlaySpResponse> performAfterSuccess = response =>
                    {
                        DeleteAbstractAppActionFromHardDisk();
                        nonStrictActionsSending = false;
                    };
                    Action<RestExceptionResponseBody> performAfterError = error =>
                    {
                        nonStrictActionsSending = false;
                    };
                    // Set before ExecuteTask for the same reason as in
                    // SaveAbstractAppActionToHardDisk: a callback that runs early must still be
                    // able to reset it.
                    nonStrictActionsSending = true;
                    nonStrictTask.AddActionsToRequest(hardDiskAbstractAppActions.abstractAppActions);
                    nonStrictTask.ExecuteTask(performAfterSuccess, performAfterError);
                }
            }
        }
    }
}
