/// <summary>
/// The five currencies; the value indexes the resource bars and Store's tabs (offset by one after
/// RUBY's).
/// </summary>
public enum Resource
{
    GOLD, CRATE, TICKET, ELIXIR, RUBY
}
