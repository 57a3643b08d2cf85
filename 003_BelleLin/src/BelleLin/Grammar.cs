namespace BelleLin
{
}
