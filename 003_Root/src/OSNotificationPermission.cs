/// <summary>
/// Three permission states: not yet decided, granted, or refused.
/// </summary>
public enum OSNotificationPermission {
    NotDetermined,
    
    Authorized,
    
    Denied,
}
