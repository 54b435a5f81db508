/// <summary>
/// Possible states for the current game state.
/// SYNC <=> We are synchronized and we can get commands from server and send commands.
/// DESYNC <=> We are desynchronized and we must try to resynchronize ourself.
/// Desynchronization can occur because of unexpected commands or network issues.
/// </summary>
enum e_ConnectionStatus {
    /// <summary>
    /// DESYNC is 0, so an unset status reads as desynchronized.
    /// </summary>
    DESYNC,
    SYNC
}
