/*
 * Names storage locations, from cloud services to user and trash paths.
 */
namespace WelreLio.Core.Enums;

public enum StorageLocation
{
    GoogleDrive = 1,
    Dropbox = 2,
    UserPath = 3,
    UserTrash = 4,
    DataUserPath = 5,
}
