using UnityEngine;

namespace Assets.Scripts.Core.Accesories
{
    /// <summary>
    /// The chain-lightning line, kept in the LineRenderer on the same object.
    /// </summary>
    public class UILineRenderer : MonoBehaviour
    {
        public void AddPosition(Vector3 position)
        {
            LineRenderer line = GetComponent<LineRenderer>();
            line.positionCount = line.positionCount + 1;
            line.SetPosition(line.positionCount - 1, position);
        }

        // Keeps the first count points.
        public void Clear(int count)
        {
            LineRenderer line = GetComponent<LineRenderer>();
            if (line.positionCount > count)
                line.positionCount = count;
        }
    }
}
