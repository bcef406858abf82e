/*
 * Pairs an integer order value with an integer direction, both set by the constructor and settable
 * afterwards.
 */
namespace Evlalix.Web.Client.Components.Grid;

public class TableViewOrderUnique
{
    public TableViewOrderUnique(int Order, int Direction)
    {
        this.Order = Order;
        this.Direction = Direction;
    }

    public int Order { get; set; }
    public int Direction { get; set; }
}
