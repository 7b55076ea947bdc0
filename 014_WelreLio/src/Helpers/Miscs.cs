/*
 * Holds access and editing metadata for a record and decides access by scope. Each static factory
 * builds an instance for one AccessScope with its owner or system ids. InitiateMisc then gives it
 * a fresh Id, the creating app name, the editing state and the user group rights. Setting
 * StateEditing also derives StateBlocking, and HasAccess compares the stored scope and ids against
 * the ids a caller passes.
 */
using System;

namespace WelreLio.Helpers
{
    public class Miscs
    {
        private EditingState stateEditing;

        public enum EditingState
        {
            ReadByOwnerEditing = 0,
            ReadByOtherUser = 1,
            EditingByOtherUser = 2,
            EditingByOtherSystem = 3,
            EditingByOtherApp = 4
        }

        public Guid Id { get; set; }
        public Guid OwnerId { get; set; }
        public Guid OwnerSystemId { get; set; }
        public Guid SystemId { get; set; }
        public AccessScope Scope { get; set; }
        public string CreateFromApp { get; set; }
        /// <summary>
        /// A value from 0 to 99 counts as locked (see IsLocked); the constructor's -1 means
        /// unlocked.
        /// </summary>
        public int StateLockedBy { get; set; }

        /// <summary>
        /// Write-only, and each assignment recomputes StateBlocking; for example,
        /// EditingByOtherSystem yields 2000. A value outside the enum keeps the default of 1, the
        /// same as ReadByOtherUser.
        /// </summary>
        public EditingState StateEditing
        {
            set
            {
                stateEditing = value;
                int blocking = 1;
                switch (stateEditing)
                {
                    case EditingState.ReadByOwnerEditing:
                        blocking = 0;
                        break;
                    case EditingState.ReadByOtherUser:
                        blocking = 1;
                        break;
                    case EditingState.EditingByOtherUser:
                        blocking = 500;
                        break;
                    case EditingState.EditingByOtherSystem:
                        blocking = 2000;
                        break;
                    case EditingState.EditingByOtherApp:
                        blocking = 3000;
                        break;
                }
                StateBlocking = blocking;
            }
        }

        public int StateBlocking { get; private set; }

        /// <summary>
        /// Both bounds are exclusive, so 100 and above count as unlocked just like -1.
        /// </summary>
        public bool IsLocked => StateLockedBy > -1 && StateLockedBy < 100;

        public Miscs()
        {
            StateLockedBy = -1;
        }

        /// <summary>
        /// The factories set only UserInGroupRight; SystemInGroupRight and OrderNr keep their
        /// defaults until assigned.
        /// </summary>
        public UserInGroupPermissions UserInGroupRight { get; set; }
        public int SystemInGroupRight { get; set; }
        public UserInGroupPermissions OrderNr { get; set; }

        public bool HasAccess(Guid systemId, Guid? ownerId, Guid? ownerSystemId, AccessScope? neededScope)
        {
            return HasAccess(this, systemId, ownerId, ownerSystemId, neededScope);
        }

        public static Miscs MiscForEveryone(string createdFromApp, EditingState stateEditing, UserInGroupPermissions userInGroupRight)
        {
            return InitiateMisc(new Miscs { Scope = AccessScope.Everyone }, createdFromApp, stateEditing, userInGroupRight);
        }

        public static Miscs MiscWithOwner(string createdFromApp, Guid ownerId, EditingState stateEditing, UserInGroupPermissions userInGroupRight)
        {
            return InitiateMisc(new Miscs { Scope = AccessScope.Owner, OwnerId = ownerId }, createdFromApp, stateEditing, userInGroupRight);
        }

        public static Miscs MiscWithOwnerGroup(string createdFromApp, Guid ownerId, EditingState stateEditing, UserInGroupPermissions userInGroupRight)
        {
            return InitiateMisc(new Miscs { Scope = AccessScope.OwnerGroup, OwnerId = ownerId }, createdFromApp, stateEditing, userInGroupRight);
        }

        public static Miscs MiscWithOwnerSystem(string createdFromApp, Guid ownerSystemId, Guid systemId, EditingState stateEditing, UserInGroupPermissions userInGroupRight)
        {
            return InitiateMisc(new Miscs { Scope = AccessScope.OwnerSystem, OwnerSystemId = ownerSystemId, SystemId = systemId }, createdFromApp, stateEditing, userInGroupRight);
        }

        public static Miscs MiscWithSystem(string createdFromApp, Guid systemId, EditingState stateEditing, UserInGroupPermissions userInGroupRight)
        {
            return InitiateMisc(new Miscs { Scope = AccessScope.System, SystemId = systemId }, createdFromApp, stateEditing, userInGroupRight);
        }

        private static Miscs InitiateMisc(Miscs misc, string createdFromApp, EditingState stateEditing, UserInGroupPermissions userInGroupRight)
        {
            // Assigning StateEditing through its property is what fills StateBlocking. Every call
            // generates a new Id.
            misc.Id = Guid.NewGuid();
            misc.CreateFromApp = createdFromApp;
            misc.StateEditing = stateEditing;
            misc.UserInGroupRight = userInGroupRight;
            return misc;
        }

        public static bool HasAccess(Miscs misc, Guid systemId, Guid? ownerId, Guid? ownerSystemId, AccessScope? neededScope)
        {
            bool canAccess = false;
            // A requested scope that differs from the stored one denies access before any id is
            // compared. A null neededScope skips this check.
            if (neededScope.HasValue && misc.Scope != neededScope.Value)
            {
                return canAccess;
            }
            // Everyone grants access regardless of the ids passed. The comparisons below are
            // between a Guid and a Guid?, so a null ownerId or ownerSystemId never matches.
            if (misc.Scope == AccessScope.Everyone)
            {
                canAccess = true;
            }
            else if (misc.Scope == AccessScope.Owner && misc.OwnerId == ownerId)
            {
                canAccess = true;
            }
            else if (misc.Scope == AccessScope.OwnerSystem && misc.OwnerSystemId == ownerSystemId && misc.SystemId == systemId)
            {
                canAccess = true;
            }
            else if (misc.Scope == AccessScope.System && misc.SystemId == systemId)
            {
                canAccess = true;
            }
            else if (misc.Scope == AccessScope.OwnerGroup && misc.OwnerId == ownerId)
            {
                // OwnerGroup is tested only against OwnerId, the same test as Owner; no group
                // membership is checked here.
                canAccess = true;
            }
            // Scopes not handled above fall through to false.
            return canAccess;
        }
    }
}
