/*
 * Horizontal slider whose track is length wide and centered on this object. Dragging clamps the
 * handle to the track, and SetPosition places it from a fraction. Both report the handle's
 * fraction along the track through onUpdate and the optional bar.
 */
using UnityEngine;

public class SilderInputElement : MonoBehaviour
{
    public float length;
    public float halfLength { get { return length * 0.5f; } }

    public InputElement handle;
    private Vector3 worldAnchor;

    public event System.Action<float> onUpdate;

    public ProgressSizing bar;

    void OnEnable()
    {
        handle.inputAction += HandleInputInputAction;
    }

    void Start()
    {
        handle.removeOnOut = false;
        UpdateBar();
    }

    void OnDisable()
    {
        handle.inputAction -= HandleInputInputAction;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(transform.position, new Vector3(length, 0.5f, 0.5f));
    }

    void HandleInputInputAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        Vector3 world = input.GetInputCamera().camera.ScreenToWorldPoint(new Vector3(input.GetPosition().x, input.GetPosition().y, 0.0f));

        if (action == InputElement.InputAction.DOWN)
        {
            worldAnchor = world;
        }
        else
        if (action == InputElement.InputAction.MOVE)
        {
            // Only x follows the pointer, clamped between center - halfLength and center +
            // halfLength.
            handle.transform.position = new Vector3(
                Mathf.Max(Mathf.Min(world.x, transform.position.x + halfLength), transform.position.x - halfLength),
                handle.transform.position.y,
                handle.transform.position.z
            );
            UpdateBar();
        }
    }

    public void SetPosition(float p)
    {
        // Inverse of UpdateBar: with length 4 centered at 0, p 0.75 puts the handle at x 1.
        handle.transform.position = new Vector3(
            transform.position.x - halfLength + length * p,
            handle.transform.position.y,
            handle.transform.position.z
        );
        UpdateBar();
    }

    private void UpdateBar()
    {
        // Works out to (handle x - center + halfLength) / length, which is 0 at the left end and 1
        // at the right; a handle at 1 on that track gives 0.75.
        float percentage = 1.0f - ((transform.position.x - (handle.transform.position.x - halfLength)) / length);
        if (onUpdate != null) onUpdate(percentage);

        if (bar == null) return;

        bar.SetValue(percentage);
    }
}
