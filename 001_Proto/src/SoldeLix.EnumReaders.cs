/*
 * Adapts enum readers to one untyped signature. Each method takes a boxed current value and a
 * ProtoReader, turns the box into a value of its own enum type, and passes it with the reader to
 * the Read overload picked by that type. Whatever that overload returns is boxed as object. A null
 * box is replaced by the enum's zero value, so each Read call here receives a typed value rather
 * than null. The methods share no state and need no call order.
 */
using ProtoBuf.Meta;

public sealed partial class SoldeLix : TypeModel {
	/// <summary>
	/// Unboxes only when a value is present. A box of an incompatible type makes the cast throw
	/// InvalidCastException before Read is reached.
	/// </summary>
	internal static object _225(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.AsyncConnectionErrorRequest.ConnectionError)a, b);
		}
		// default(ConnectionError) is the value with numeric 0, even if the enum declares no
		// member for it.
		return Read(default(com.zenmerix.@async.AsyncConnectionErrorRequest.ConnectionError), b);
	}
	internal static object _226(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.PlayerTimeoutRequest.PlayerStatus)a, b);
		}
		return Read(default(com.zenmerix.@async.PlayerTimeoutRequest.PlayerStatus), b);
	}
	
	internal static object _228(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.AsyncBuddyManagementRequest.Operation)a, b);
		}
		return Read(default(com.zenmerix.@async.AsyncBuddyManagementRequest.Operation), b);
	}
	
	internal static object _229(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.LobbyJoinDeniedRequest.JoinError)a, b);
		}
		return Read(default(com.zenmerix.@async.LobbyJoinDeniedRequest.JoinError), b);
	}
	internal static object _230(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.AsyncIgnoreManagementRequest.Operation)a, b);
		}
		return Read(default(com.zenmerix.@async.AsyncIgnoreManagementRequest.Operation), b);
	}
	internal static object _231(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.GameObservedRequest.Status)a, b);
		}
		return Read(default(com.zenmerix.@async.GameObservedRequest.Status), b);
	}
	
	/// <summary>
	/// Follows the same pattern as the others. A box holding a GameNotification.Event value is
	/// unboxed and read as it is, while null is read as (Event)0.
	/// </summary>
	internal static object _232(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.GameNotification.Event)a, b);
		}
		return Read(default(com.zenmerix.@async.GameNotification.Event), b);
	}
	internal static object _233(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.GameConfiguration.GameMode)a, b);
		}
		return Read(default(com.zenmerix.@async.GameConfiguration.GameMode), b);
	}
	internal static object _234(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.GameConfiguration.Observers)a, b);
		}
		return Read(default(com.zenmerix.@async.GameConfiguration.Observers), b);
	}
	
	internal static object _236(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.TableRequest.Type)a, b);
		}
		return Read(default(com.zenmerix.@async.TableRequest.Type), b);
	}
	
	internal static object _238(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.BuddyListRequest.Action)a, b);
		}
		return Read(default(com.zenmerix.@async.BuddyListRequest.Action), b);
	}
	internal static object _239(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.BuddyListRequest.Kind)a, b);
		}
		return Read(default(com.zenmerix.@async.BuddyListRequest.Kind), b);
	}
	
	internal static object _241(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.AutomatchGameData.Requirement.Function)a, b);
		}
		return Read(default(com.zenmerix.@async.AutomatchGameData.Requirement.Function), b);
	}
	/// <summary>
	/// Requirement.Type is a different type from TableRequest.Type in _236, so the full nested name
	/// selects a different Read overload.
	/// </summary>
	internal static object _242(object a, ProtoBuf.ProtoReader b) {
		if (a != null) {
		    return Read((com.zenmerix.@async.AutomatchGameData.Requirement.Type)a, b);
		}
		return Read(default(com.zenmerix.@async.AutomatchGameData.Requirement.Type), b);
	}
}
