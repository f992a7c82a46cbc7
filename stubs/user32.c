/*
 * Stand-in for the two user32.dll functions that WupiCalculatorForm's window menu calls; Mono has
 * no user32, so without it the form can't be created. GetSystemMenu hands back the window handle
 * as the menu's, and AppendMenu reports success; no entry is shown in the window menu.
 */
int GetSystemMenu(int hwnd, int bRevert)
{
	return hwnd;
}

int AppendMenu(int hMenu, int flags, int idNewItem, const unsigned short *newItem)
{
	return 1;
}
