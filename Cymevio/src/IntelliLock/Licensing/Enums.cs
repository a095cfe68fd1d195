/*
 * Declares two enums with no access modifier, so both are internal to their assembly, and their
 * values are implicit and count up from 0. Each type carries the same attribute with one group of
 * settings, and each member carries it with another.
 */
using ProtectionAttributes;

namespace IntelliLock.Licensing;

/// <summary>
/// There are ten members, numbered 0 to 9. NotChecked is 0, so an unset field of this type reads as
/// NotChecked.
/// </summary>
[ObfuscationControl(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
enum LicenseStatus {
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	NotChecked,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	Licensed,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	EvaluationMode,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	EvaluationExpired,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	LicenseFileNotFound,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	HardwareNotMatched,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	InvalidSignature,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	ServerValidationFailed,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	Deactivated,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	Reactivated
}

/// <summary>
/// There are three members, numbered 0 to 2. Inbuilt is 0 and is therefore the default.
/// </summary>
[ObfuscationControl(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
enum LicenseStorage {
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	Inbuilt,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	ExternalAssembly,
	[ObfuscationControl(Exclude = true, StripAfterObfuscation = false)]
	HDD
}
