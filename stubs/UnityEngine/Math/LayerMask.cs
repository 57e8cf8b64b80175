// Stand-in for Unity's UnityEngine.LayerMask: a 32-bit layer mask.
namespace UnityEngine
{
    public partial struct LayerMask
    {
        int m_Mask;

        public int value => m_Mask;

        public static implicit operator int(LayerMask mask) => mask.m_Mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }
}
