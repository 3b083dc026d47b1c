/// <summary>
/// A panel whose controls are locked while a store transaction is pending.
/// </summary>
public interface ILockablePanel
{
	void LockForTransaction();
	void UnlockFromTransaction();
}
