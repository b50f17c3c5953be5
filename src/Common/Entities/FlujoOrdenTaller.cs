/*
 * Plain data holder carrying one EstatusOrdenTaller value as estatus.
 */
using Common.ValueObjects;

namespace Common.Entities
{
    public class FlujoOrdenTaller
    {
        public EstatusOrdenTaller estatus { get; set; }
    }
}
