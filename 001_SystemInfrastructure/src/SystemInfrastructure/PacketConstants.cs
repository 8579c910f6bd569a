/*
 * Holds the packet string vocabulary as const fields of a struct with no instance fields, grouped
 * by prefix. The groups are component types, packet types, actions, object and data types,
 * commands, queries, acks, responses, info messages and fixed names. Because the fields are const,
 * each value is copied into every referencing assembly at compile time, so a changed value only
 * takes effect there once those assemblies are rebuilt. Several values repeat or nest across
 * groups, so the text alone does not always tell which constant produced it.
 */
namespace SystemInfrastructure
{
	public struct PacketConstants
	{
		#region *** Used for both protocol side and properties
		/// <summary>
		/// COMPONENT_TYPE_FORENSIC_STORE is the only component type whose text has a space.
		/// COMPONENT_TYPE_STATUS shares its text "Status" with RESPONSE_STATUS and INFO_STATUS.
		/// </summary>
		public const string COMPONENT_TYPE_SERVER = "Server";
		public const string COMPONENT_TYPE_DAEMON = "Daemon";
		public const string COMPONENT_TYPE_SENSOR = "Sensor";
		public const string COMPONENT_TYPE_CAMERA = "Camera";
		public const string COMPONENT_TYPE_GROUP = "Group";
		public const string COMPONENT_TYPE_MONITOR = "Monitor";
		public const string COMPONENT_TYPE_LOG = "Log";
		public const string COMPONENT_TYPE_DATABASE = "Database";
		public const string COMPONENT_TYPE_CONSOLE = "Console";
		public const string COMPONENT_TYPE_ADMIN = "Admin";
		public const string COMPONENT_TYPE_CONFIG = "Config";
		public const string COMPONENT_TYPE_ALERT =  "Alert";
		public const string COMPONENT_TYPE_STATUS =  "Status";
		public const string COMPONENT_TYPE_FORENSIC_STORE = "Forensic Store";

		/// <summary>
		/// Packet type texts do not always echo the identifier; for example PACKET_TYPE_COMMAND_ACK
		/// is "Ack" and PACKET_TYPE_QUERY_RESPONSE is "Response".
		/// </summary>
		public const string PACKET_TYPE_COMMAND = "Command";
		public const string PACKET_TYPE_QUERY = "Query";
		public const string PACKET_TYPE_COMMAND_ACK = "Ack";
		public const string PACKET_TYPE_QUERY_RESPONSE = "Response";
		public const string PACKET_TYPE_UPDATE = "Update";
		public const string PACKET_TYPE_INFO = "Info";
		public const string PACKET_TYPE_ACTION = "Action";
		public const string PACKET_TYPE_ALERT_NOTIFICATION = "Alert Notification";
		/// <summary>
		/// Differs from ACK_ERROR only by case ("Error" versus "ERROR"), so an ordinal comparison
		/// tells them apart and a case-insensitive one does not.
		/// </summary>
		public const string PACKET_TYPE_ERROR = "Error";
		/// <summary>
		/// PACKET_TYPE_PING_RESPONSE begins with this text, so StartsWith("Ping") matches both
		/// constants, while Equals separates them.
		/// </summary>
		public const string PACKET_TYPE_PING = "Ping";
		public const string PACKET_TYPE_PING_RESPONSE = "Ping Response";

		/// <summary>
		/// "Store" is a prefix of every other action text except the health notification, so a
		/// prefix test on ACTION_STORE also matches the image and disseminate actions.
		/// </summary>
		public const string ACTION_STORE = "Store";
		public const string ACTION_STORE_IMAGE_ON_SERVER = "Store image on server";
		public const string ACTION_STORE_AND_DISSEMINATE_IMAGE = "Store and Disseminate Image";
		public const string ACTION_STORE_AND_DISSEMINATE_ALERT = "Store and Disseminate Alert";
		public const string ACTION_STORE_AND_DISSEMINATE_INSTANT_MAESSAGE = "Store and Disseminate IM";
		public const string ACTION_STORE_AND_DISSEMINATE_EMAIL = "Store and Disseminate Email";
		public const string ACTION_DISSEMINATE_HEALTH_NOTIFICATION = "Disseminate Health Notification"; 

		/// <summary>
		/// Object type texts contain no spaces, unlike most DATA_TYPE_ texts, and
		/// OBJECT_TYPE_HEALTH_NOTIFICATION holds "HealthDescriptor" rather than the identifier's
		/// words.
		/// </summary>
		public const string OBJECT_TYPE_STRING = "String";
		public const string OBJECT_TYPE_DATA_DISTRIBUTION = "DataDistribution";
		public const string OBJECT_TYPE_DATA_RESPONCE_DATA = "ResponseData";
		/// <summary>
		/// Same words as DATA_TYPE_SERVER_PROPERTIES but without the space, so the two never
		/// compare equal.
		/// </summary>
		public const string OBJECT_TYPE_SERVER_PROPERTIES = "ServerProperties";
		public const string OBJECT_TYPE_HEALTH_NOTIFICATION = "HealthDescriptor";

		public const string DATA_TYPE_COMPONENTID = "Component ID";
		public const string DATA_TYPE_CALIBRATION = "Calibration";
		/// <summary>
		/// Case and spacing matter in an ordinal equality test. Here "no" is lower case, while
		/// DATA_TYPE_SERVER_CONNECTIONS_WITH_CONFIG writes "With" with a capital W.
		/// </summary>
		public const string DATA_TYPE_SERVER_CONNECTIONS_NO_CONFIG = "Server connections no config";
		public const string DATA_TYPE_SERVER_CONNECTIONS_WITH_CONFIG = "Server connections With config";
		public const string DATA_TYPE_SERVER_STATUS = "Server Status";
		public const string DATA_TYPE_DAEMON_STATUS = "Daemon Status";
		public const string DATA_TYPE_SENSOR_PROPERTIES = "Sensor Properties";
		public const string DATA_TYPE_DAEMON_PROPERTIES = "Daemon Properties";
		public const string DATA_TYPE_SERVER_PROPERTIES = "Server Properties";
		/// <summary>
		/// This is the DATA_TYPE_DAEMON_PROPERTIES text plus " Saved", and the camera pair follows
		/// the same pattern, so a prefix test matches both members of each pair.
		/// </summary>
		public const string DATA_TYPE_DAEMON_PROPERTIES_SAVED = "Daemon Properties Saved";
		public const string DATA_TYPE_CAMERA_STATUS = "Camera Status";
		public const string DATA_TYPE_CAMERA_PROPERTIES = "Camera Properties";
		public const string DATA_TYPE_CAMERA_PROPERTIES_SAVED = "Camera Properties Saved";
		public const string DATA_TYPE_NEW_NAME = "New Name";
		public const string DATA_TYPE_LOCAL_HOST_REGISTRATION = "Local Host Registration";
		public const string DATA_TYPE_ERROR_DESCRIPTION = "Error Description";
		public const string DATA_TYPE_SERVER_IPADDRESS_AND_PORT = "Server IPAddress and Port";
		public const string DATA_TYPE_SERVER_POLLING = "Server Polling";
		public const string DATA_TYPE_SNAPSHOT_NAME = "Snapshot Name";
		/// <summary>
		/// A Contains("Snapshot") test also matches the texts of the snapshot-name,
		/// alert-snapshot-list and component-snapshot constants, so only an exact comparison
		/// singles out this value.
		/// </summary>
		public const string DATA_TYPE_SNAPSHOT = "Snapshot";
		public const string DATA_TYPE_ALERT_SNAPSHOT_LIST = "Alert Snapshot List";
		public const string DATA_TYPE_IMAGE_DISTRIBUTION = "Image Distribution";
		public const string DATA_TYPE_ALERT_DISTRIBUTION = "Alert Distribution";
		public const string DATA_TYPE_IM_DISTRIBUTION = "IM Distribution";
		public const string DATA_TYPE_EMAIL_DISTRIBUTION = "EMAIL Distribution";
		public const string DATA_TYPE_GROUP_NODE = "Group Node";
		public const string DATA_TYPE_GROUP_ID = "Group Id";
		public const string DATA_TYPE_GROUP_NODE_LIST = "Group Node List";
		public const string DATA_TYPE_UID = "System unique ID";
		public const string DATA_TYPE_RULE_DEFINITION = "Rule Definition";
		/// <summary>
		/// Differs from DATA_TYPE_RULE_DEFINITION only by the trailing "s".
		/// </summary>
		public const string DATA_TYPE_RULE_DEFINITIONS = "Rule Definitions";
		public const string DATA_TYPE_RULE_ID = "Rule ID";
		public const string DATA_TYPE_IMAGE_URL = "Image URL";
		public const string DATA_TYPE_SERVER_CONNECTION_INFO = "Server Connection Info";
		public const string DATA_TYPE_RESPONSE_CONFIGURATION_INFO = "Response Configuration Info";
		public const string DATA_TYPE_CAMARA_PARAMETER_DATA = "Camera Parameter Data";
		public const string DATA_TYPE_CAMARA_PARAMETER_STATE = "Camera Parameter State";
		public const string DATA_TYPE_VIDEO_SOURCE_DEFINITION = "Video Source Definition";
		public const string DATA_TYPE_HEALTH_NOTIFICATION = "Health Notification";
		public const string DATA_TYPE_VIEW_PROPERTIES = "View Properties";
		public const string DATA_TYPE_VIEW_ID = "View ID";
		public const string DATA_TYPE_VIEW_CHANGE_PROPERTIES = "View Change Properties";
		public const string DATA_TYPE_COMPONENT_SNAPSHOT = "Component Snapshot";
		public const string DATA_TYPE_FORENSIC_CONFIG = "Forensic Config";
		public const string DATA_TYPE_PTZ_SETTINGS = "Ptz Settings";


		public const string COMMAND_UPDATE_DAEMON_INFO = "Update Daemon Info";
		public const string COMMAND_REMOVE_COMPONENT = "Remove Component";
		/// <summary>
		/// COMMAND_UNREGISTER_COMPONENT is "UnRegister" with a capital R. The listener commands use
		/// "Listen" and "Ignore", which share no words with their identifiers.
		/// </summary>
		public const string COMMAND_REGISTER_COMPONENT = "Register";
		public const string COMMAND_UNREGISTER_COMPONENT = "UnRegister";
		public const string COMMAND_REGISTER_LISTENER = "Listen";
		public const string COMMAND_UNREGISTER_LISTENER = "Ignore";
		/// <summary>
		/// COMMAND_START and COMMAND_STOP are separate from COMMAND_START_ENGINE and
		/// COMMAND_STOP_ENGINE, whose texts add " Engine".
		/// </summary>
		public const string COMMAND_START = "Start";
		public const string COMMAND_STOP = "Stop";
		public const string COMMAND_SHUTDOWN = "Shutdown";
		public const string COMMAND_PAUSE = "Pause";
		public const string COMMAND_RESTART = "Restart";
		public const string COMMAND_SET_DATA = "Set Data";
		public const string COMMAND_CHANGE_COMMSERVER = "Change Communication Server";
		public const string COMMAND_CHANGE_COMMSERVER_POLLING = "Change Communication Server Polling";
		public const string COMMAND_POST_CURRENT_SNAPSHOT = "Post Current Snapshot";
		public const string COMMAND_CHANGE_COMPONENT_PROPERTIES = "Change Component Properties";
		public const string COMMAND_ADD_GROUP = "Add Group";
		public const string COMMAND_REMOVE_GROUP = "Remove Group";
		public const string COMMAND_SET_NEW_RULE = "Set New Rule";
		public const string COMMAND_REMOVE_EXISTNG_RULE = "Remove Existing Rule";
		public const string COMMAND_REMOVE_ALL_RULES = "Remove All Rules";
		public const string COMMAND_REREGISTER_WITH_SERVER = "Reregister With Server";
		public const string COMMAND_START_ENGINE = "Start Engine";
		public const string COMMAND_STOP_ENGINE = "Stop Engine";
		public const string COMMAND_UPDATE_PARAMETER_DATA = "Update Parameter Data";
		public const string COMMAND_SET_VIDEO_SOURCE = "Set Video Source";
		public const string COMMAND_UPDATE_SOFTWARE = "Update Software";
		public const string COMMAND_POST_VIEW_SNAPSHOT = "Post View Snapshot";
		public const string COMMAND_ADD_VIEW = "Add View";
		public const string COMMAND_REMOVE_VIEW = "Remove View";
		public const string COMMAND_FORCE_VIEW_CHANGE = "Force View Change";
		public const string COMMAND_UPDATE_CURRENT_VIEW = "Update Current View";
		public const string COMMAND_POST_CURRENT_VIEW = "Post Current View?";
		public const string COMMAND_UPDATE_VIEW_SNAPSHOT = "Update View Snapshot";
		public const string COMMAND_CHANGE_FORENSIC_CONFIG = "Change Forensic Config";
		public const string COMMAND_PTZ_MOVE = "PTZ Move";
		/// <summary>
		/// This constant and COMMAND_SET_PTZ_SETTINGS have no spaces and write "Ptz", whereas
		/// COMMAND_PTZ_MOVE is "PTZ Move".
		/// </summary>
		public const string COMMAND_SET_PTZ_CALIBRATION = "SetPtzCalibrationData";
		public const string COMMAND_SET_PTZ_SETTINGS = "SetPtzSettings";

		/// <summary>
		/// Every query text ends with '?'. Dropping it turns "Registered Components?" into the
		/// RESPONSE_REGISTERED_COMPONENTS text and "Status?" into the shared "Status". An EndsWith
		/// test on this value also matches QUERY_ALL_REGISTERED_COMPONENTS.
		/// </summary>
		public const string QUERY_REGISTERED_COMPONENTS = "Registered Components?";
		public const string QUERY_ALL_REGISTERED_COMPONENTS = "All Registered Components?";
		public const string QUERY_STATUS = "Status?";
		public const string QUERY_PROPERTIES = "Properties?";
		public const string QUERY_CONFIG = "Config?";
		public const string QUERY_GET_DATA = "Data?";
		public const string QUERY_GROUP_INFO = "Group Info?";
		public const string QUERY_NEW_UID = "New UID?";
		public const string QUERY_EXISTING_RULES = "Existing Rules?";
		public const string QUERY_SERVER_URL_INFO = "Server URL?";
		public const string QUERY_PARAMETER_DATA = "Parameter Data?";
		public const string QUERY_SERVER_CONNECTION_SPEED = "Server Connection Speed?";
		public const string QUERY_FORENSIC_SOURCE_CONFIG = "Forensic Source Config?";
		/// <summary>
		/// "PtzCalibrated?" and "PtzCalibrationData?" share the prefix "PtzCalibrat", so only a
		/// full comparison separates this constant from QUERY_PTZ_CALIBRATION_FULL.
		/// </summary>
		public const string QUERY_PTZ_CALIBRATION = "PtzCalibrated?"; 
		public const string QUERY_PTZ_CALIBRATION_FULL = "PtzCalibrationData?"; 
		public const string QUERY_PTZ_SETTINGS = "PtzSettings?";

		public const string ACK_OK = "OK";
		public const string ACK_ERROR = "ERROR";


		public const string RESPONSE_REGISTERED_COMPONENTS = "Registered Components";
		/// <summary>
		/// Same text as INFO_STATUS and COMPONENT_TYPE_STATUS, so the string alone cannot show
		/// which of the three was meant.
		/// </summary>
		public const string RESPONSE_STATUS = "Status";
		public const string RESPONSE_ADD_VIEW = "Add View Response";


		public const string INFO_WELCOME = "Welcome";
		public const string INFO_STATUS = "Status";
		public const string INFO_SERVER_DOWN = "Server Down";
		/// <summary>
		/// This text and INFO_COMPONENT_STATUS_CHANGED both begin with "Component ", so a prefix
		/// test needs the full text.
		/// </summary>
		public const string INFO_COMPONENT_INITIALIZED = "Component Initialized";
		public const string INFO_COMPONENT_STATUS_CHANGED = "Component Status Changed";
		public const string INFO_VIEW_CHANGED = "View Changed";

		/// <summary>
		/// Each fixed name and ID ends with '!'. SYSTEM_SERVER_ID inserts " ID" before the '!' of
		/// this text, and LOCAL_DAEMON_ID does the same to LOCAL_DAEMON_NAME.
		/// </summary>
		public const string SYSTEM_SERVER_NAME = "MAIN SERVER!";
		public const string SYSTEM_SERVER_ID = "MAIN SERVER ID!";
		public const string LOCAL_DAEMON_NAME = "LOCAL DAEMON!";
		public const string LOCAL_DAEMON_ID = "LOCAL DAEMON ID!";
		public const string ALL = "ALL";
		/// <summary>
		/// Matches the NONE members of AoiOverlap, Recurrence and ResponseEmailPriority, so calling
		/// ToString on any of those members yields this same text.
		/// </summary>
		public const string NONE = "NONE";
		public const string UNDEFINED = "UNDEFINED";

		/// <summary>
		/// Both occurrence types end with " Event Occurrence" and differ only in the first word,
		/// Manual or Sensor.
		/// </summary>
		public const string TYPE_MANUAL_EVENT_OCCURRENCE = "Manual Event Occurrence";
		public const string TYPE_SENSOR_EVENT_OCCURRENCE = "Sensor Event Occurrence";





		#endregion
	}
}
