#!/bin/sh
# Stand-in for 3rdParty/php-7.1.12-nts-Win32-VC14-x64/php-win.exe (PHP for Windows, not here): the build
# copies this launcher to that path on Linux; it hands its arguments to the PHP of this machine
# (Debian package php-cli), or to the one named by the PHP environment variable.
exec "${PHP:-php}" "$@"
