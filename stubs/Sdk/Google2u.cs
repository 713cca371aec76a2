// Stand-in for the Google2u runtime interfaces that the generated table classes implement.
namespace Google2u
{
    public interface IGoogle2uRow
    {
        int Length { get; }
        string this[int i] { get; }
        string GetStringDataByIndex(int index);
        string GetStringData(string colID);
    }

    public interface IGoogle2uDB
    {
        IGoogle2uRow GetGenRow(string rowString);
    }
}
