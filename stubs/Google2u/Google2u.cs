// Google2u stand-in: the interfaces the generated tables in src/Google2u implement.
namespace Google2u
{
    public interface IGoogle2uRow {}
    public interface IGoogle2uDB {}
}
