/*
 * Plain data holder pairing a fault code string with an integer origin.
 */
namespace Common.Entities
{
    public class FallaGeneralTaller
    {
        public string codigoFalla { get; set; }
        public int origen { get; set; }
    }
}
