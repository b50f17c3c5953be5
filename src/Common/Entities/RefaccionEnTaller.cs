/*
 * Plain data holder pairing a long idRefaccion with an integer cantidad.
 */
namespace Common.Entities
{
    public class RefaccionEnTaller
    {
        public long idRefaccion { get; set; }
        public int cantidad { get; set; }
    }
}
