/*
 * Stores the first argument as the session user, prints buscarRemision for the consecutivo parsed
 * from the second argument, then prints updateFlujoPedido(ENTREGADO).
 */
using System;
using Common.Cache;
using Common.Objetos;
using Common.Querys;
using Common.ValueObjects;

// Uso: dotnet run --project example -- <usuario> <consecutivo>
UsuarioLoginCache.username = args[0];
var remision = new ConsultaRemision();
Console.WriteLine(remision.buscarRemision(new RemisionDTO { consecutivo = int.Parse(args[1]) }));
Console.WriteLine(remision.updateFlujoPedido(FlujoPedido.ENTREGADO));
