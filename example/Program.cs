// Does the host's part: makes stand-in engine objects, then asks the engine about them through InternalCalls as Unity's managed code does.
using System;
using System.Runtime.CompilerServices;
using UnityEngineProxy;

var audioSource = new UnityEngine.Object(flags: 0b10); // mute (bit 1) on, bypassReverbZones (bit 0) off
var player = new UnityEngine.Object(name: "Player"); // a GameObject tagged "Player"
var parent = new UnityEngine.Object();
var child = new UnityEngine.Object(link: parent); // a Transform under parent

Show(InternalCalls.AudioSource_Get_Custom_PropBypassReverbZones(audioSource));
Show(InternalCalls.AudioSource_Get_Custom_PropMute(audioSource));
Show(InternalCalls.GameObject_CUSTOM_CompareTag(player, "Player"));
Show(InternalCalls.GameObject_CUSTOM_CompareTag(player, "Enemy"));
Show(InternalCalls.Transform_CUSTOM_IsChildOf(child, parent));
Show(InternalCalls.Transform_CUSTOM_IsChildOf(parent, child));
Show(InternalCalls.AndroidJNI_CUSTOM_IsInstanceOf(child.m_CachedPtr, parent.m_CachedPtr));
Show(InternalCalls.AndroidJNI_CUSTOM_GetBooleanField(audioSource.m_CachedPtr, 1));
unsafe
{
	// Four floats receive r, g, b and a.
	float* color = stackalloc float[4];
	Show(InternalCalls.ColorUtility_CUSTOM_DoTryParseHtmlColor("#FF8000", (IntPtr)color));
	// The 0.### format rounds green, 128/255 ≈ 0.50196, to 0.502.
	Console.WriteLine($"  color = ({color[0]}, {color[1]:0.###}, {color[2]}, {color[3]})");
}
Show(InternalCalls.Microphone_CUSTOM_IsRecording("Built-in Microphone"));
Show(InternalCalls.PlayerPrefs_CUSTOM_TrySetSetString("volume", "0.8"));

// CallerArgumentExpression fills call with the argument's source text, so each line prints the
// call itself, then its answer.
static void Show(bool answer, [CallerArgumentExpression(nameof(answer))] string call = null) => Console.WriteLine($"{call} = {answer}");
