/*
 * Declares plain enums shared across the program for camera capture, activity results, plus-button
 * styling, license checks, months, dialog outcomes, Google Play games state and ad settings.
 * Nothing here holds code; each type only names integer values. Most members carry explicit
 * numbers, so casting an int to one of these enums gives a fixed member whatever the declaration
 * order.
 */
using UnityEngine;


#region  Enumerators
public enum AN_CameraCaptureType {
	Thumbnail			                = 0,
	FullSizePhoto		                = 1
}


/// <summary>
/// The values follow Android's Activity result constants: success is -1 and cancel is 0, so a zero
/// result means cancelled, not OK.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK							= -1,
	RESULT_CANCELED						=  0,
	RESULT_FIRST_USER					=  1
}


public enum AN_PlusBtnAnnotation {
	ANNOTATION_NONE						= 0,
	ANNOTATION_BUBBLE					= 1, 
	ANNOTATION_INLINE					= 2
}

public enum AN_PlusBtnSize {
	SIZE_SMALL							= 0,
	SIZE_MEDIUM							= 1,
	SIZE_TALL							= 2,
	SIZE_STANDARD						= 3
}

/// <summary>
/// Values run without gaps from 0 to 9, so any int in that range casts to a named result.
/// </summary>
public enum AN_LicenseRequestResult {
	RESULT_LICENSED = 0,
	RESULT_RETRY = 1,
	RESULT_NOT_LICENSED = 2,
	ERROR_CHECK_IN_PROGRESS = 3,
	ERROR_INVALID_PACKAGE_NAME = 4,
	ERROR_INVALID_PUBLIC_KEY = 5,
	ERROR_MISSING_PERMISSION = 6,
	ERROR_NON_MATCHING_UID = 7,
	ERROR_NOT_MARKET_MANAGED = 8,
	ERROR_UNKNOWN = 9,

}

#endregion



/// <summary>
/// Months are zero-based, as in java.util.Calendar, so a one-based month needs 1 subtracted first;
/// for example March, month 3, becomes MARCH = 2.
/// </summary>
public enum AndroidMonth{
	JANUARY=0,
	FEBRUARY=1,
	MARCH=2,
	APRIL=3,
	MAY=4,
	JUNE=5,
	JULY=6,
	AUGUST=7,
	SEPTEMBER=8,
	OCTOBER=9,
	NOVEMBER=10,
	DECEMBER=11
}












/// <summary>
/// No explicit values, so the members are numbered 0 to 5 in declaration order; reordering them
/// changes the integer of each.
/// </summary>
public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}

#region Enums Google+
public enum GPCollectionType {
	GLOBAL					=	0,
	FRIENDS					=	1
};

public enum GPBoardTimeSpan {
	TODAY					=	0,
	WEEK					=	1,
	ALL_TIME				=	2
};

public enum GPLogLevel {
	VERBOSE					=	0,
	INFO					=	1,
	WARNING					=	2,
	ERROR					=	3
};
public enum GPGameRequestType {
	TYPE_GIFT					=	1,
	TYPE_WISH					=	2
};

public enum GPConnectionState {
	STATE_UNCONFIGURED			=	0,
	STATE_DISCONNECTED			=	1,
	STATE_CONNECTING			=	2,
	STATE_CONNECTED				=	3
};


/// <summary>
/// The first three codes share their values with the activity result codes above; the game-specific
/// failures start at 10001.
/// </summary>
public enum GP_GamesActivityResultCodes {
	RESULT_OK 						= 	-1,
	RESULT_CANCELED 				= 	0,
	RESULT_FIRST_USER 				 = 	1,
	RESULT_RECONNECT_REQUIRED 		= 	10001,
	RESULT_SIGN_IN_FAILED 			= 	10002,
	RESULT_LICENSE_FAILED 			= 	10003,
	RESULT_APP_MISCONFIGURED 		= 	10004,
	RESULT_LEFT_ROOM 				= 	10005,
	RESULT_NETWORK_FAILURE 			= 	10006,
	RESULT_SEND_REQUEST_FAILED 		= 	10007,
	RESULT_INVALID_ROOM 			= 	10008
};

 
/// <summary>
/// Values jump from 7 to 14 and from 15 to 2000, so casting an unlisted int gives an unnamed value,
/// not an error.
/// </summary>
public enum GP_AppStateStatusCodes {
	STATUS_OK 										=	0,
	STATUS_INTERNAL_ERROR 							=	1,
	STATUS_CLIENT_RECONNECT_REQUIRED 				= 	2,
	STATUS_NETWORK_ERROR_STALE_DATA 				=	3,
	STATUS_NETWORK_ERROR_NO_DATA 					=	4,
	STATUS_NETWORK_ERROR_OPERATION_DEFERRED 		=	5,
	STATUS_NETWORK_ERROR_OPERATION_FAILED 			=	6,
	STATUS_DEVELOPER_ERROR 							=	7,
	STATUS_INTERRUPTED 								=	14,
	STATUS_TIMEOUT 									=	15,
	STATUS_WRITE_OUT_OF_DATE_VERSION 				=	2000,
	STATUS_WRITE_SIZE_EXCEEDED 						=	2001,
	STATUS_STATE_KEY_NOT_FOUND 						=	2002,
	STATUS_STATE_KEY_LIMIT_EXCEEDED 				=	2003
};

public enum GPAchievementType {
	TYPE_STANDARD,
	TYPE_INCREMENTAL
};


public enum GPAchievementState {
	STATE_UNLOCKED					 =	0,
	STATE_REVEALED					 =	1,
	STATE_HIDDEN					 =	2
};




#endregion Enums Google+


#region GAD
public enum GADInAppResolution {
	RESOLUTION_SUCCESS = 0,
	RESOLUTION_FAILURE = 1,
	RESOLUTION_INVALID_PRODUCT = 2,
	RESOLUTION_CANCELLED = 3
};

/// <summary>
/// Numbering starts at 1, so default(GADBannerSize), which is 0, names no member.
/// </summary>
public enum GADBannerSize {
	BANNER = 1,
	SMART_BANNER = 2,
	FULL_BANNER = 3,
	LEADERBOARD = 4,
	MEDIUM_RECTANGLE = 5
};
#endregion
