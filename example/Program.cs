/*
 * Runs the game on commands from standard input, answering on standard output.
 */
using System;

Host.Run(Console.In, Console.Out);
