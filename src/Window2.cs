/*
 * Base window that WindowManager2 opens and closes. Open and Close set isBusy and run ProcessOpen
 * or ProcessClose as coroutines. Overrides must end by calling OnOpenComplete or OnCloseComplete
 * to clear isBusy, or the manager refuses every later request.
 */
using System.Collections;
using UnityEngine;

public class Window2 : MonoBehaviour
{
	public bool isBusy;

	protected virtual void Start()
	{
		// Starts disabled, so only Open enables it.
		enabled = false;
	}

	protected virtual void Enable()
	{
	}

	protected virtual void Disable()
	{
	}

	protected virtual IEnumerator ProcessOpen(Window2Params parameters)
	{
		OnOpenComplete();
		yield break;
	}

	protected virtual IEnumerator ProcessClose()
	{
		OnCloseComplete();
		yield break;
	}

	protected void OnOpenComplete()
	{
		isBusy = false;
		Enable();
	}

	protected void OnCloseComplete()
	{
		isBusy = false;
		Disable();
		enabled = false;
	}

	public void CloseSelf()
	{
		transform.parent.GetComponent<WindowManager2>().CloseWindow(this);
	}

	public void Open(Window2Params parameters)
	{
		isBusy = true;
		enabled = true;
		StartCoroutine(ProcessOpen(parameters));
	}

	public void Close()
	{
		isBusy = true;
		StartCoroutine(ProcessClose());
	}
}
