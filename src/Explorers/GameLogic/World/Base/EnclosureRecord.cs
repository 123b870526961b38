/*
 * Saved state of one enclosure: whether it is unlocked, which settings asset it uses (stored by
 * id), and references to the dinosaurs placed in it. The attached EnclosureController and the
 * resolved settings exist only at runtime and are left out of serialization. Changing the unlock
 * state or the dinosaur list tells the controller to refresh. Unlock changes also send
 * EnclosureUnlockedEvent or EnclosureLockedEvent through the event system. Dinosaur records get a
 * back reference to the enclosure when added and lose it when removed.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

using elbeRo.Singleton;
using elbeRo.EventSystems;
using elbeRo.Serialization;
using elbeRo.Database;

using Explorers.Database;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.World.Base.Events;
using Explorers.GameLogic.Player;
using elbeRo.Extensions;

namespace Explorers.GameLogic.World.Base
{
    [Serializable]
    [DataContract]
    public sealed class EnclosureRecord : SerializedUnique
    {
        public delegate void DinosaurDelegate(DinosaurRecord dinosaurRecord);

        [SerializeField]
        [DataMember]
        private bool isUnlocked = false;
        [IgnoreDataMember, NonSerialized]
        private EnclosureController controller = null;

        [SerializeField]
        [DataMember]
        private string enclosureSettingsId = IdAsset.InvalidId;
        [IgnoreDataMember, NonSerialized]
        private EnclosureSettings cachedEnclosureSettings = null;
        [SerializeField]
        [DataMember]
        private List<DinosaurRecordRef> dinosaurs = new List<DinosaurRecordRef>();

        #region Properties

        [IgnoreDataMember]
        public bool IsUnlocked
        {
            get { return isUnlocked; }
            // Assigning the current value does nothing. Otherwise the controller is refreshed
            // first, then the matching locked or unlocked event goes out, and each event carries
            // this record.
            set
            {
                if (isUnlocked != value)
                {
                    isUnlocked = value;
                    if (Controller)
                    {
                        Controller.UpdateUnlocked(false);
                    }
                    if (isUnlocked)
                    {
                        EventSystem.Instance.SendEvent((EnclosureUnlockedEvent evt) =>
                        {
                            evt.Record = this;
                        });
                    }
                    else
                    {
                        EventSystem.Instance.SendEvent((EnclosureLockedEvent evt) =>
                        {
                            evt.Record = this;
                        });
                    }
                }
            }
        }

        [IgnoreDataMember]
        public bool IsEmpty { get { return dinosaurs.Count == 0; } }
        [IgnoreDataMember]
        public EnclosureController Controller
        {
            get { return controller; }
            set { controller = value; }
        }
        [IgnoreDataMember]
        public Enclosure Enclosure
        {
            // Null when no controller is attached.
            get { return controller != null ? controller.Enclosure : null; }
        }
        [IgnoreDataMember]
        public DinosaurType DinosaurType
        {
            get { return this.Settings.Type; }
        }

        [IgnoreDataMember]
        public string EnclosureSettingId
        {
            get { return this.enclosureSettingsId; }
        }
        [IgnoreDataMember]
        public EnclosureSettings Settings
        {
            get
            {
                // Resolved from the id on first use. A failed lookup leaves the cache empty, so
                // the lookup is tried again on the next access.
                if (!cachedEnclosureSettings)
                {
                    RuntimeDatabaseManager.TryGetAsset(enclosureSettingsId, out cachedEnclosureSettings);
                }
                return cachedEnclosureSettings;
            }
        }
        [IgnoreDataMember] public int NumDinosaurs { get { return dinosaurs.Count; } }

        #endregion // Properties

        public EnclosureRecord(EnclosureSettings settings)
        {
            // Fields are set directly, so creating a record sends no unlock event even when the
            // settings start unlocked.
            enclosureSettingsId = settings.Id;
            cachedEnclosureSettings = settings;
            isUnlocked = settings.IsUnlocked;
        }

        /// <summary>
        /// Is the player allowed to put the given dinosaur into this enclosure
        /// </summary>
        public bool CanAddDinosaur(DinosaurRecord dinosaurRecord)
        {
            // Allowed only when the enclosure is unlocked and holds no dinosaur yet, and when the
            // two types share at least one bit. This means an enclosure type combining several
            // bits accepts a dinosaur of any of them.
            return IsUnlocked && IsEmpty && ((Settings.Type & dinosaurRecord.Settings.Type) != 0);
        }

        public bool AddDinosaur(DinosaurRecord dinosaurRecord)
        {
            // The same record is never added twice; such a call returns false. The unlock, empty
            // and type rules of CanAddDinosaur are not applied here.
            if (dinosaurs.Find(a => a.Record == dinosaurRecord) != null)
            {
                return false;
            }

            dinosaurs.Add(new DinosaurRecordRef(dinosaurRecord));
            // Back reference that RemoveDinosaur clears again.
            dinosaurRecord.Enclosure = this;

            if (Controller)
            {
                Controller.UpdateEnclosureState();
            }

            return true;
        }

        public bool RemoveDinosaur(DinosaurRecord dinosaurRecord)
        {
            bool success = false;
            DinosaurRecordRef dinosaurRef = dinosaurs.Find(a => a.Record == dinosaurRecord);
            if (dinosaurRef != null)
            {
                success = dinosaurs.Remove(dinosaurRef);
                if (success)
                {
                    dinosaurRecord.Enclosure = null;

                    if (Controller)
                    {
                        Controller.UpdateEnclosureState();
                    }
                }
            }
            return success;
        }

        public DinosaurRecord GetDinosaurAt(int index)
        {
            // Out-of-range indices return null rather than throwing.
            if (index >= 0 && index < dinosaurs.Count)
            {
                return (DinosaurRecord)dinosaurs[index];
            }
            return null;
        }

        public void ForEachDinosaur(DinosaurDelegate callback)
        {
            int count = dinosaurs.Count;
            // The callback runs over a snapshot, so it may remove dinosaurs through RemoveDinosaur
            // while the loop continues.
            DinosaurRecordRef[] copiedDinosaurs = new DinosaurRecordRef[count];
            dinosaurs.CopyTo(copiedDinosaurs, 0);
            for (int i = 0; i < count; ++i)
            {
                callback((DinosaurRecord)copiedDinosaurs[i]);
            }
        }
    }
}
