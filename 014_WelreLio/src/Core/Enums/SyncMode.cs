/*
 * Sync modes with implicit values 0 to 2, so default(SyncMode) is Full.
 */
namespace WelreLio.Core.Enums {
  public enum SyncMode {
    Full,
    Incremental,
    None
  }
}
