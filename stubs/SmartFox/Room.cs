// Stand-in for SmartFoxClientAPI.Data.Room (SmartFox 1.x .NET client): a room the client knows of, by id and name.
namespace SmartFoxClientAPI.Data
{
    public class Room
    {
        internal readonly int Id;
        private readonly string name;

        internal Room(int id, string name)
        {
            Id = id;
            this.name = name;
        }

        public string GetName()
        {
            return name;
        }
    }
}
