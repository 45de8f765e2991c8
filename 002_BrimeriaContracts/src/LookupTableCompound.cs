namespace Brimeria.Contracts
{
}
