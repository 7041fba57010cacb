/// <summary>
/// HTTP verbs for requests, plus web result codes with Ok at zero.
/// </summary>
public enum NexusWebMethod 
{
	Get, 
	Head, 
	Post, 
	Put, 
	Delete, 
	Patch,
}

public enum NexusWebResult 
{
	Ok, 
	InvalidCall, 
	InvalidParameters, 
	AlreadyLoggedIn, 
	AlreadyUsedReceipt,
	DuplicateNickname, 
	AlreadyDoingTutorial, 
	Unknown,
}
