/*
 * Contract for configuration records identified by an integer id.
 */
namespace GameConfig
{
    public interface IConfig
    {
       int id { get; }
    }
}
