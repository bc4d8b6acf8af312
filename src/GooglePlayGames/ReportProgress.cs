/*
 * Callback type that reports progress for an id and hands back success through an Action<bool>.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
