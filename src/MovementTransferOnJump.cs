/*
 * Declares four named options for carrying movement into jumps.
 */
using UnityEngine;

public enum MovementTransferOnJump
{
	None,
	InitTransfer,
	PermaTransfer,
	PermaLocked
};
