namespace ZenleRex.Graphics
{
}
