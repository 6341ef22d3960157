/*
 * Layer a neuron belongs to; only the third layer sends to the writer.
 */
namespace ElteTra
{
    public enum SLOJ_NEURONA
    {
        PRVI_SLOJ,
        DRUGI_SLOJ,
        TRECI_SLOJ
    }
}
