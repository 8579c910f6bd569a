namespace SystemInfrastructure
{
	// Response error codes
	#region ResponseModuleError
	public enum ResponseModuleError
	{
		/// <summary>
		/// NOERROR is zero, so an unset error code reads as success.
		/// </summary>
		ResponseModuleError_NOERROR,			// no error
		ResponseModuleError_ERROR,				// response module encounterend an error
		ResponseModuleError_NORESPONSE,			// no response is associated with the passed classifier
		ResponseModuleError_INVALIDSPECIFICATION	// Required data not defined
	}
	#endregion
}
