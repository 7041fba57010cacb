/// <summary>
/// Mirrors the static surface of UnityEngine.Debug with methods that do nothing, so logging,
/// asserting and scene drawing written against this class produce no output. Every void method
/// carries Conditional("PRODUCT_DEBUG"). When that symbol is undefined where a call is compiled,
/// the compiler drops the call and its argument expressions entirely. When it is defined, the call
/// still reaches an empty body. The properties are not conditional and always compile: two return a
/// fixed false and one forwards to Unity's real logger.
/// </summary>
public class Debug {

	[System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
	public static void ClearDeveloperConsole() {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, [UnityEngine.Internal.DefaultValueAttribute("Color.white")]  UnityEngine.Color color, [UnityEngine.Internal.DefaultValueAttribute("0.0f")]  float duration, [UnityEngine.Internal.DefaultValueAttribute("true")]  bool depthTest) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, [UnityEngine.Internal.DefaultValueAttribute("Color.white")]  UnityEngine.Color color, [UnityEngine.Internal.DefaultValueAttribute("0.0f")]  float duration, [UnityEngine.Internal.DefaultValueAttribute("true")]  bool depthTest) {}

	/// <summary>
	/// The getter always reports false and the setter discards its value. Code that shows the
	/// console and then reads this flag still sees it hidden.
	/// </summary>
	public static bool developerConsoleVisible { get {return false;} 
    	set {}}

    /// <summary>
    /// Always false whatever the actual build type, so branches guarded by this property take their
    /// release path even in development builds.
    /// </summary>
    public static bool isDebugBuild { get {return false;}}

    /// <summary>
    /// global:: is needed because inside this class the plain name Debug resolves to itself.
    /// Messages sent through this logger reach Unity's real log in every build, unlike Log and its
    /// siblings.
    /// </summary>
    public static UnityEngine.ILogger logger { get {return global::UnityEngine.Debug.logger;}}

    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition, string message) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition, object message) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition, UnityEngine.Object context) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition, string message, UnityEngine.Object context) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition, object message, UnityEngine.Object context) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void Assert(bool condition, string format, params object[] args) {}    
    [System.Diagnostics.ConditionalAttribute("PRODUCT_DEBUG")]
    public static void AssertFormat(bool condition, string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void AssertFormat(bool condition, UnityEngine.Object context, string format, params object[] args) {}

    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void DebugBreak() {}

    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void Log(object message) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]  
    public static void Log(object message, UnityEngine.Object context) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogAssertion(object message) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogAssertion(object message, UnityEngine.Object context) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogAssertionFormat(string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogAssertionFormat(UnityEngine.Object context, string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogError(object message) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogError(object message, UnityEngine.Object context) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogErrorFormat(string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogErrorFormat(UnityEngine.Object context, string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogException(System.Exception exception) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogException(System.Exception exception, UnityEngine.Object context) {}
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogFormat(string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogFormat(UnityEngine.Object context, string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogWarning(object message) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogWarning(object message, UnityEngine.Object context) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogWarningFormat(string format, params object[] args) {}    
    [System.Diagnostics.Conditional("PRODUCT_DEBUG")]
    public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args) {}
}
